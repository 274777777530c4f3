/*
 * Draws an outline over a set of grid cells by placing one pooled prefab instance at each crossing
 * point that a diagonal link of a cell in the set passes through. Visualize clears the previous
 * drawing and walks the links of each reachable cell. It skips straight links and, when borders
 * are ignored, links that touch cells outside the set. It then derives a crossing-point key so
 * that both diagonals through one point yield a single instance. Clear only deactivates instances
 * and resets the used counter, so InstantiatePrefab reuses pool entries in order before creating
 * new ones.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Color = RENSAREN.Core.Compatibility.Color;
using Mathf = UnityEngine.Mathf;
using Object = UnityEngine.Object;
using Physics = RENSAREN.UnityCommons.Visualization.Utilities.Physics;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;

namespace RENSAREN.Client.Visualization.Picker {
    public class CrossOutlineVisualizer : IOutlineVisualizer {
        private readonly bool mIngnoreBorders;
        /// <summary>
        /// Pool of instances. The entries at indexes below mInstancesUsed belong to the current
        /// drawing, and the ones after them are inactive.
        /// </summary>
        private readonly List<GameObject> mInstances = new List<GameObject>(100);
        private readonly GameObject mParent;

        private readonly GameObject mPrefab;
        private readonly IRuntimeGrid mRuntimeGrid;
        private int mInstancesUsed;
        /// <summary>
        /// Vertical offset added to the cell height when placing an instance.
        /// </summary>
        private readonly float mHeight;

        public CrossOutlineVisualizer(IRuntimeGrid runtimeGrid, string prefab, float height, bool ingnoreBorders = false) {
            mRuntimeGrid = runtimeGrid;
            mIngnoreBorders = ingnoreBorders;
            // Every instance created by InstantiatePrefab is parented under this object.
            mParent = new GameObject("CrossOutline");

            mPrefab = Resources.Load<GameObject>(prefab);
            mHeight = height;
        }

        public void Dispose() {
            Clear();
        }

        public void Visualize(ICellPositionSet outlinedArea, Color color = null) {
            // Hides the previous outline and restarts the pool counter at zero, so this drawing
            // reuses instances from index 0.
            Clear();
            // Crossing-point keys already drawn in this call.
            var usedPositions = new HashSet<IntVector2D>();

            foreach (IntVector2D position in outlinedArea.ReachableCells) {
                foreach (IRuntimeGridLink outgoingLink in mRuntimeGrid[position].Links.All) {
                    if (outgoingLink.Direction.IsStraight()) {
                        continue;
                    }

                    // With borders ignored, diagonals whose target cell, or either cell beside the
                    // diagonal, lies outside the area are dropped by IsBorder.
                    if (mIngnoreBorders && IsBorder(outlinedArea, outgoingLink)) {
                        continue;
                    }

                    IntVector2D directionVector = outgoingLink.Direction.ToVector();
                    // Clamping maps each diagonal to the corner it crosses. From (3,4), the
                    // direction (1,1) gives (4,5). From (4,5), the direction (-1,-1) gives (4,5),
                    // and from (4,4), the direction (-1,1) gives (4,5) too, so both diagonals
                    // through that corner share one key.
                    var pathPosition = new IntVector2D(position.X + Mathf.Clamp(directionVector.X, 0, 1),
                        position.Y + Mathf.Clamp(directionVector.Y, 0, 1));
                    if (usedPositions.Contains(pathPosition)) {
                        continue;
                    }

                    InstantiatePrefab(position, outgoingLink.Direction, "Plane");
                    usedPositions.Add(pathPosition);
                }
            }
        }

        public void Clear() {
            // Destroying an Object is very expensive (avoid GC)
            for (var i = 0; i < mInstancesUsed; i++) {
                mInstances[i].SetActive(false); // Disable Gameobject
            }
            mInstancesUsed = 0;
        }

        /// <summary>
        /// A diagonal counts as a border when any of the three cells it touches besides its source
        /// is outside the area. For a link from (2,2) to (3,3), those cells are (3,3), (3,2) and
        /// (2,3).
        /// </summary>
        private static bool IsBorder(ICellPositionSet outlinedArea, IRuntimeGridLink link) {
            if (outlinedArea.ReachableCells.Contains(link.Cell.Position) == false) {
                return true;
            }

            IntVector2D fromPosition = link.FromCell.Position;
            IntVector2D direction = link.Cell.Position - fromPosition; 
            var cellAlongX = fromPosition + new IntVector2D(direction.X, 0);
            if (outlinedArea.ReachableCells.Contains(cellAlongX) == false) {
                return true;
            }

            var cellAlongY = fromPosition + new IntVector2D(0, direction.Y);
            if (outlinedArea.ReachableCells.Contains(cellAlongY) == false) {
                return true;
            }

            return false;
        }

		private void InstantiatePrefab(IntVector2D position, DirectionType linkDirection, string name) {
            // Destroying an Object is very expensive (avoid GC)
            GameObject instance;
            // Reuses the next inactive pooled instance, which already sits under the parent.
            if (mInstancesUsed < mInstances.Count) {
                instance = mInstances[mInstancesUsed];
                instance.SetActive(true);
            }
            else {
                // Here mInstancesUsed equals Count, so the appended instance lands at the index
                // the counter is about to claim.
                instance = Object.Instantiate(mPrefab);
                mInstances.Add(instance);
                instance.transform.SetParent(mParent.transform);
            }

            mInstancesUsed++;

            // Half the link direction moves the marker toward the crossing point, for example
            // (1,-1) becomes (0.5,-0.5).
            Vector2D estimatedGridMove = (linkDirection.ToVector().ToVector2D() / 2f);
            Vector2D worldPosition = mRuntimeGrid.MapToWorldCoordinates(position);
            Transform transform = instance.transform;

            // Disable unnecessary links
            for (var i = 0; i < transform.childCount; i++) {
                Transform child = transform.GetChild(i);
                // Each child is set active only if its name contains the given name. This runs on
                // every placement, because a reused instance keeps whatever state it had before.
                child.gameObject.SetActive(child.name.Contains(name));
            }

            var newPosition = new Vector3(worldPosition.X + estimatedGridMove.X, mRuntimeGrid[position].Height + mHeight, worldPosition.Y + estimatedGridMove.Y);
            // The ray starts 100 units above the target point and goes down onto the grid collider
            // layer to find the topmost walkable surface there.
            IRaycastResult hit = Physics.Instance.GetTopmostWalkableColliderHit(newPosition + new Vector3(0, 100, 0), Vector3.down, Layer.GridCollider);
            Vector3 normal = hit == null ? Vector3.up : hit.RaycastHit.normal;
            // A flat surface or no hit keeps the computed height. On a slope, the height becomes
            // the hit point plus 0.2.
            if (normal == Vector3.up || hit == null) {
                transform.position = newPosition;
            }
            else {
                transform.position = new Vector3(newPosition.x, hit.Position.y + 0.2f, newPosition.z);
            }

            // Tilts the instance so its up axis follows the surface normal. On flat ground or with
            // no hit this is the identity rotation.
            transform.localRotation = Quaternion.FromToRotation(Vector3.up, normal);
		}
    }
}
