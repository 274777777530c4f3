/*
 * Builds one hidden outline marker per grid cell up front and shows the markers for a given set of
 * reachable cells. The constructor first groups the marker mesh's vertices by the compass
 * direction they lie in. It then clones the marker container for every cell and bends each clone's
 * edges to follow the height of the neighbour across each link. Edges whose height step reaches
 * the jump limit take a height from the two flanking directions, and edges without a link lie flat
 * at the height offset. Visualize and Clear only switch markers on and off, and Dispose destroys
 * them.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class GridEdgeOutlineVisualizer : IOutlineVisualizer
    {
        /// <summary>
        /// Margin taken off the grid's minimum jump obstacle height; with a minimum of 1.0 the
        /// limit becomes 0.9, so a step of 0.95 already counts as too steep.
        /// </summary>
        private const float HEIGHT_ADJUSTMENT_TOLERANCE = 0.1f;

        private readonly IRuntimeGrid mGrid;
        /// <summary>
        /// Filled once in the constructor from the prefab's shared mesh and reused for every cell,
        /// so each clone's mesh must keep the same vertex order.
        /// </summary>
        private readonly Dictionary<DirectionType, List<int>> mDirectionVertices = new Dictionary<DirectionType, List<int>>(DirectionTypeEqualityComparer.Instance);
        private readonly float mHeightOffset;
        private readonly GameObject mOutlineMarkerContainer;
        private readonly Material mOutlineMarkerMaterial;
        /// <summary>
        /// One marker per cell, indexed [x, y] by cell coordinate and sized once to the grid
        /// dimensions.
        /// </summary>
        private readonly GameObject[,] mOutlineMarkers;
        /// <summary>
        /// Height difference to a linked neighbour at or above which an edge stops following that
        /// neighbour.
        /// </summary>
        private float mHightAdjustmentLimit;

        public GridEdgeOutlineVisualizer(IRuntimeGrid grid, string outlineMarkerContainerId, string outlineMarkerMaterialId, float heightOffset)
        {
            mGrid = grid;
            mHeightOffset = heightOffset;

            mOutlineMarkerContainer = new LocalResourceLoader().LoadResource<GameObject>(outlineMarkerContainerId);
            mOutlineMarkerMaterial = new LocalResourceLoader().LoadResource<Material>(outlineMarkerMaterialId);
            mHightAdjustmentLimit = mGrid.ObstacleThresholds.JumpObstacleMin - HEIGHT_ADJUSTMENT_TOLERANCE;
            // Indices are collected from the shared mesh and later applied to each clone's own
            // mesh copy, which starts with the same vertex layout.
            var outlineMarkerMesh = mOutlineMarkerContainer.GetComponentInChildren<MeshFilter>().sharedMesh;

            var vertexIndex = 0;
            /*We are looping through each vertex to set it up to its corresponding direction. This allows us to easier adjust it depending to the height each cell is at.*/
            foreach (var vertex in outlineMarkerMesh.vertices)
            {
                // A vertex exactly at the mesh centre makes EvaluateVertices throw, which aborts
                // construction.
                var direction = EvaluateVertices(vertex);
                List<int> idx;
                /*Here we are simply adding each vertex with the associated direction*/
                if (mDirectionVertices.TryGetValue(direction, out idx))
                {
                    idx.Add(vertexIndex);
                }
                else
                {
                    idx = new List<int> { vertexIndex };
                    mDirectionVertices.Add(direction, idx);
                }
                vertexIndex++;
            }

            mOutlineMarkers = new GameObject[mGrid.Dimensions.X, mGrid.Dimensions.Y];
            for (var x = 0; x < mOutlineMarkers.GetLength(0); x++)
            {
                for (var z = 0; z < mOutlineMarkers.GetLength(1); z++)
                {
                    var marker = UnityEngine.Object.Instantiate(mOutlineMarkerContainer);
                    mOutlineMarkers[x, z] = marker;
                    // UpdateCellMesh is only called here, so each marker keeps the shape given by
                    // the grid heights at construction.
                    UpdateCellMesh(new IntVector2D(x, z), marker);
                    marker.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Hides every marker first, so only the latest area stays visible; each reachable cell
        /// must lie inside the grid dimensions or the array access throws.
        /// </summary>
        public void Visualize(ICellPositionSet outlinedArea, RENSAREN.Core.Compatibility.Color color = null)
        {
            Clear();
            foreach (var pos in outlinedArea.ReachableCells)
            {
                mOutlineMarkers[pos.X, pos.Y].SetActive(true);
            }
        }

        /// <summary>
        /// Destroys only the marker clones; the loaded container prefab and material are left
        /// alone.
        /// </summary>
        public void Dispose()
        {
            foreach (var marker in mOutlineMarkers)
            {
                UnityEngine.Object.Destroy(marker);
            }
        }

        public void Clear()
        {
            foreach (var marker in mOutlineMarkers)
            {
                marker.SetActive(false);
            }
        }

        /// <summary>
        /// Places the marker at the cell's world position and height, then sets vertex heights:
        /// linked directions first, then every direction without a link is flattened to
        /// mHeightOffset.
        /// </summary>
        private void UpdateCellMesh(IntVector2D cellPosition, GameObject marker)
        {
            /*We now update the mesh of each cell individually.
             * At first we need the base height of each cell.*/
            var cell = mGrid[cellPosition];
            var pos = mGrid.MapToWorldCoordinates(cellPosition).ToVector3();
            /*We set its world position*/
            marker.transform.position = new Vector3(pos.x, cell.Height, pos.z);
            var meshRenderer = marker.GetComponentInChildren<MeshRenderer>();
            meshRenderer.material = mOutlineMarkerMaterial;
            marker.hideFlags = HideFlags.HideInHierarchy;
            /*Now we are going to adjust each link/vertex height to match the respective height differences.*/
            var currentMesh = meshRenderer.gameObject.GetComponent<MeshFilter>().mesh;
            var newVertices = currentMesh.vertices;
            foreach (var link in cell.Links.All)
            {
                // Every direction a link can have needs at least one vertex in the mesh, because
                // the dictionary indexer throws KeyNotFoundException for a missing key.
                foreach (var vertexIdx in mDirectionVertices[link.Direction])
                {
                    var height = GetHeightOffset(cell, link);
                    // Heights are local to the marker placed at cell.Height; cell height 2, target
                    // height 2.5 and offset 0.05 give y = 0.55.
                    newVertices[vertexIdx].y = height - cell.Height + mHeightOffset;
                }
            }
            /*We are trying to adjust the height of each free side to the respective mHeightOffset*/
            foreach (var direction in mDirectionVertices.Keys)
            {
                if (cell.Links.GetByDirection(direction) == null)
                {
                    foreach (var vertexIdx in mDirectionVertices[direction])
                    {
                        newVertices[vertexIdx].y = mHeightOffset;
                    }
                }
            }
            /*At the end we simply set the custom vertices to the new mesh*/
            currentMesh.vertices = newVertices;
        }

        /// <summary>
        /// With limit 0.9 and cell height 1.0, a link at 1.5 is used as is, while a link at 2.0
        /// goes to GetAlternativeHeight.
        /// </summary>
        private float GetHeightOffset(IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            /*At this point we simply check if this link violates the threshold*/
            if (Math.Abs(link.Height - cell.Height) >= mHightAdjustmentLimit)
            {
                return GetAlternativeHeight(cell, link.Direction, true);
            }
            return link.Height;
        }

        /// <summary>
        /// A cardinal direction is replaced by its two adjacent diagonals and a diagonal by its two
        /// adjacent cardinals. If both flanking links exist, one within the limit and the other
        /// beyond it, the height of the one within is used. Every other case goes to
        /// AlternativeHeight.
        /// </summary>
        private float GetAlternativeHeight(IRuntimeGridCell cell, DirectionType direction, bool lookForMax)
        {
            /*This methods are evaluating the alternatives.
             * If a link violates the threshold, we can use another link with different direction combination params.
             * This way we should not get disconnected areas, as we are using two connections instead of one.*/
            IRuntimeGridLink link0;
            IRuntimeGridLink link1;
            switch (direction)
            {
                case DirectionType.West:
                    link0 = cell.Links.GetByDirection(DirectionType.SouthWest);
                    link1 = cell.Links.GetByDirection(DirectionType.NorthWest);
                    break;
                case DirectionType.North:
                    link0 = cell.Links.GetByDirection(DirectionType.NorthEast);
                    link1 = cell.Links.GetByDirection(DirectionType.NorthWest);
                    break;
                case DirectionType.East:
                    link0 = cell.Links.GetByDirection(DirectionType.SouthEast);
                    link1 = cell.Links.GetByDirection(DirectionType.NorthEast);
                    break;
                case DirectionType.South:
                    link0 = cell.Links.GetByDirection(DirectionType.SouthWest);
                    link1 = cell.Links.GetByDirection(DirectionType.SouthEast);
                    break;
                case DirectionType.NorthWest:
                    link0 = cell.Links.GetByDirection(DirectionType.North);
                    link1 = cell.Links.GetByDirection(DirectionType.West);
                    break;
                case DirectionType.NorthEast:
                    link0 = cell.Links.GetByDirection(DirectionType.North);
                    link1 = cell.Links.GetByDirection(DirectionType.East);
                    break;
                case DirectionType.SouthEast:
                    link0 = cell.Links.GetByDirection(DirectionType.South);
                    link1 = cell.Links.GetByDirection(DirectionType.East);
                    break;
                case DirectionType.SouthWest:
                    link0 = cell.Links.GetByDirection(DirectionType.South);
                    link1 = cell.Links.GetByDirection(DirectionType.West);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("direction", direction, null);
            }
            /*We try to find out, if the first alternative is violating the threshold, but not the second one, vice versa or if both are bad*/
            if (link0 != null && Math.Abs(link0.Height - cell.Height) >= mHightAdjustmentLimit && link1 != null &&
                Math.Abs(link1.Height - cell.Height) < mHightAdjustmentLimit)
            {
                return link1.Height;
            }
            if (link1 != null && Math.Abs(link1.Height - cell.Height) >= mHightAdjustmentLimit && link0 != null &&
                Math.Abs(link0.Height - cell.Height) < mHightAdjustmentLimit)
            {
                return link0.Height;
            }
            /*Both alternatives are bad. Let us find the best option*/
            return AlternativeHeight(link0, link1, cell, lookForMax);
        }

        /// <summary>
        /// Each candidate starts at the far end of the float range and is replaced only by a link
        /// height within the limit; the pick is then clamped against the cell height. With
        /// lookForMax, cell 1.0, link0 missing and link1 at 1.4: max(MinValue, 1.4) = 1.4, then
        /// max(1.4, 1.0) = 1.4. With no usable link the result is the cell height.
        /// </summary>
        private float AlternativeHeight(IRuntimeGridLink link0, IRuntimeGridLink link1, IRuntimeGridCell cell, bool lookForMax)
        {
            /*We try to find the best possible height for an alternative*/
            var link0Height = lookForMax ? float.MinValue : float.MaxValue;
            var link1Height = lookForMax ? float.MinValue : float.MaxValue;
            if (link0 != null && Math.Abs(link0.Height - cell.Height) < mHightAdjustmentLimit)
            {
                link0Height = link0.Height;
            }
            if (link1 != null && Math.Abs(link1.Height - cell.Height) < mHightAdjustmentLimit)
            {
                link1Height = link1.Height;
            }
            var optimalAlternative = lookForMax ? Math.Max(link0Height, link1Height) : Math.Min(link0Height, link1Height);
            return lookForMax ? Math.Max(optimalAlternative, cell.Height) : Math.Min(optimalAlternative, cell.Height);
        }

        /// <summary>
        /// Sorts a vertex by the signs of x and z: x within 0.0001 of zero gives North for negative
        /// z and South for positive z; z within 0.0001 of zero gives East or West; the four
        /// quadrants give the diagonals. A vertex at exactly x = 0, z = 0 matches no case and
        /// throws.
        /// </summary>
        private DirectionType EvaluateVertices(Vector3 pos)
        {
            if (pos.z < 0 && Math.Abs(pos.x) < 0.0001)
            {
                return DirectionType.North;
            }
            if (pos.z > 0 && Math.Abs(pos.x) < 0.0001)
            {
                return DirectionType.South;
            }
            if (pos.x > 0 && Math.Abs(pos.z) < 0.0001)
            {
                return DirectionType.East;
            }
            if (pos.x < 0 && Math.Abs(pos.z) < 0.0001)
            {
                return DirectionType.West;
            }
            if (pos.x > 0 && pos.z < 0)
            {
                return DirectionType.NorthEast;
            }
            if (pos.x < 0 && pos.z < 0)
            {
                return DirectionType.NorthWest;
            }
            if (pos.x > 0 && pos.z > 0)
            {
                return DirectionType.SouthEast;
            }
            if (pos.x < 0 && pos.z > 0)
            {
                return DirectionType.SouthWest;
            }
            throw new ArgumentException($"{pos} doesn't have a valid direction.");
        }
    }
}
