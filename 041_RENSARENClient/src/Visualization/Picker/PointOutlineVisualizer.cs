/*
 * Marks the border of a set of grid cells by placing a pooled prefab instance halfway along every
 * link that leaves the set. Visualize first deactivates the instances from the previous call. It
 * then walks each reachable cell's links and, for each neighbour outside the set, reuses or
 * creates an instance through InstantiatePrefab. The pool only grows: Clear hides instances but
 * keeps them for reuse, and mInstancesUsed counts how many pooled objects are currently active.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Color = RENSAREN.Core.Compatibility.Color;

namespace RENSAREN.Client.Visualization.Picker
{
    public class PointOutlineVisualizer : IOutlineVisualizer
    {
        private readonly GameObject mPrefab;
        private readonly IRuntimeGrid mRuntimeGrid;

        /// <summary>
        /// Entries at indices below mInstancesUsed are active and the rest are inactive, waiting
        /// for reuse. The capacity of 100 only presizes the list and does not cap it.
        /// </summary>
        private readonly List<GameObject> mInstances = new List<GameObject>(100);
        private int mInstancesUsed;

        public PointOutlineVisualizer(IRuntimeGrid runtimeGrid, string prefab)
        {
            mRuntimeGrid = runtimeGrid;
            mPrefab = Resources.Load<GameObject>(prefab);
        }

        public void Dispose()
        {
            Clear();
        }

        public void Visualize(ICellPositionSet outlinedArea, Color color = null)
        {
            Clear();

            // A cell with several outside neighbours gets one marker per such link, so a corner
            // cell of the set receives more than one.
            foreach (var cell in outlinedArea.ReachableCells)
            {
                foreach (var link in mRuntimeGrid[cell].Links.All)
                {
                    if (!outlinedArea.ReachableCells.Contains(link.Cell.Position))
                    {
                        InstantiatePrefab(cell, link.Direction, "Sphere");
                    }
                }
            }
        }

        public void Clear()
        {
            for (int i = 0; i < mInstancesUsed; i++)
            {
                mInstances[i].SetActive(false);
            }
            mInstancesUsed = 0;
        }

        private void InstantiatePrefab(Core.Compatibility.Math.IntVector2D position, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.DirectionType linkDirection, string name)
        {
            GameObject instance;
            if (mInstancesUsed < mInstances.Count)
            {
                instance = mInstances[mInstancesUsed];
                instance.SetActive(true);
            }
            else
            {
                instance = UnityEngine.Object.Instantiate(mPrefab);
                mInstances.Add(instance);
            }
            mInstancesUsed++;

            // Half the direction vector shifts the marker from the cell's centre toward its
            // neighbour; for example, a direction whose vector is (1, 0) gives an offset of (0.5,
            // 0).
            Vector2D linkDirectionOffset = linkDirection.ToVector().ToVector2D() / 2.0f;
            Vector2D worldposition = mRuntimeGrid.MapToWorldCoordinates(position);

            Transform parentTransform = instance.transform;
            // Only children whose names contain the given name stay active, and every other child
            // is switched off. Visualize always passes "Sphere".
            for (int i = 0; i < parentTransform.childCount; ++i)
            {
                Transform child = parentTransform.GetChild(i);
                child.gameObject.SetActive(child.name.Contains(name));
            }
            // Grid X and Y become world X and Z. The height comes from the inner cell, not from
            // the outside neighbour.
            instance.transform.position = new Vector3(worldposition.X + linkDirectionOffset.X, mRuntimeGrid[position].Height, worldposition.Y + linkDirectionOffset.Y);
        }
    }
}
