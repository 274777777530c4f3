/*
 * Draws the border of a set of reachable grid cells as tube-shaped meshes. Visualize first
 * collects every (cell, side) pair whose side does not lead into another reachable cell.
 * CalculateOutline chains these pairs into loops, which are sorted longest first. A flood fill
 * keeps at most one loop per 4-connected group of reachable cells. GenerateOutlineMesh turns each
 * surviving loop into a list of world-space points with corner, edge and step heights, and
 * UpdateLineMesh wraps a six-sided ring around each point to build the triangles. Each
 * instantiated object is kept in mOutlineMarkers until Clear or Dispose destroys it, and Visualize
 * calls Clear first, so a new call replaces the previous outlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.ResourceLoading;

using Color = UnityEngine.Color;

namespace RENSAREN.Client.Visualization.Picker
{
    /// <summary>
    /// Owns every GameObject it instantiates and releases them through Clear or Dispose.
    /// </summary>
    public class MeshOutlineVisualizer : IOutlineVisualizer, IDisposable
    {
        #region Constants

        /// <summary>
        /// Number of vertices in each ring of the tube; the index loop in UpdateLineMesh also uses
        /// a literal 6, so the two values must stay equal.
        /// </summary>
        private const int SUBDEVISIONS = 6; // steps in one circle
        /// <summary>
        /// Angle between neighbouring ring vertices, 2π/6 radians or 60 degrees.
        /// </summary>
        private const float ANGLE_STEPS = 2.0f * Mathf.PI / SUBDEVISIONS;
        /// <summary>
        /// Tolerance in world units that is used for x and z as well as for height when deciding
        /// whether two outline points coincide or line up.
        /// </summary>
        private const float SAME_HEIGHT_MARGIN = 0.05f;

        #endregion

        #region Private Members

        private readonly IActiveEntity mActiveEntity;
        private readonly IRuntimeGrid mGrid;
        private readonly float mHeightOffset; // provide -1 for drawing the outline a little bit below so that the character is in front of it
        private readonly GameObject mOutlineMarkerContainer;
        private readonly Material mOutlineMarkerMaterial;
        /// <summary>
        /// Radius of the tube that UpdateLineMesh builds around the outline path.
        /// </summary>
        private readonly float mRadius;

        /// <summary>
        /// Instantiated outline objects; both Clear and Dispose destroy every entry and empty the
        /// list.
        /// </summary>
        private readonly List<GameObject> mOutlineMarkers = new List<GameObject>();

        private Color mColorRage;
        private Color mColorNormal;
        private Color mColorRun;

        /// <summary>
        /// Border edges of the current area as (cell, side) pairs; rebuilt by Visualize and emptied
        /// by Clear.
        /// </summary>
        private List<KeyValuePair<IntVector2D, DirectionType>> mOutlineSet = new List<KeyValuePair<IntVector2D, DirectionType>>();

        #endregion

        /// <summary>
        /// Loads the marker prefab and material by resource id and reads the outline colours once;
        /// the prefab must carry a MeshRenderer and a MeshFilter, because GenerateOutlineMesh
        /// fetches both from every instance.
        /// </summary>
        public MeshOutlineVisualizer(IActiveEntity activeEntity, IRuntimeGrid grid, string outlineMarkerContainerId, 
            string outlineMarkerMaterialId, float heightOffset, float radius)
        {
            mActiveEntity = activeEntity;
            mGrid = grid;
            mHeightOffset = heightOffset;
            mRadius = radius;

            mOutlineMarkerContainer = new LocalResourceLoader().LoadResource<GameObject>(outlineMarkerContainerId);
            mOutlineMarkerMaterial = new LocalResourceLoader().LoadResource<Material>(outlineMarkerMaterialId);

            mColorRage = ColorManager.Get(ColorManager.Scheme.MovementOutlineRage);
            mColorNormal = ColorManager.Get(ColorManager.Scheme.MovementOutlineNormal);
            mColorRun = ColorManager.Get(ColorManager.Scheme.MovementOutlineRun);
        }

        #region IOutlineVisualizer implementation

        /// <summary>
        /// Rebuilds all outline meshes for the given area. It collects border edges, splits them
        /// into loops, drops loops whose region a longer loop already covers, and creates one mesh
        /// object for each remaining loop.
        /// </summary>
        public void Visualize(ICellPositionSet outlinedArea, RENSAREN.Core.Compatibility.Color color = null)
        {
            // Destroys the objects from the previous call and empties mOutlineSet, so edges from
            // the old area are not mixed in.
            Clear();

            // Each reachable cell can contribute up to four border edges, one for each cardinal
            // side that IsOutline reports as open.
            foreach (IntVector2D reachableCell in outlinedArea.ReachableCells)
            {
                if (IsOutline(outlinedArea, reachableCell, DirectionType.South))
                {
                    mOutlineSet.Add(new KeyValuePair<IntVector2D, DirectionType>(reachableCell, DirectionType.South));
                }
                if (IsOutline(outlinedArea, reachableCell, DirectionType.North))
                {
                    mOutlineSet.Add(new KeyValuePair<IntVector2D, DirectionType>(reachableCell, DirectionType.North));
                }
                if (IsOutline(outlinedArea, reachableCell, DirectionType.West))
                {
                    mOutlineSet.Add(new KeyValuePair<IntVector2D, DirectionType>(reachableCell, DirectionType.West));
                }
                if (IsOutline(outlinedArea, reachableCell, DirectionType.East))
                {
                    mOutlineSet.Add(new KeyValuePair<IntVector2D, DirectionType>(reachableCell, DirectionType.East));
                }
            }

            // This is only an alias of mOutlineSet. Except below builds a new list each time, so
            // mOutlineSet keeps every edge.
            List<KeyValuePair<IntVector2D, DirectionType>> outlinePoints = mOutlineSet;
            List<List<KeyValuePair<IntVector2D, DirectionType>>> outlines = new List<List<KeyValuePair<IntVector2D, DirectionType>>>();

            // CalculateOutline always returns its start point, so each pass removes at least that
            // edge and the loop ends once every edge belongs to some outline.
            while (outlinePoints.Count > 0)
            {
                List<KeyValuePair<IntVector2D, DirectionType>> outline = CalculateOutline(outlinePoints[0], outlinePoints);
                outlinePoints = outlinePoints.Except(outline).ToList();
                outlines.Add(outline);
            }

            // Longest loops come first. In a region with a hole, the outer loop therefore claims
            // the region's cells before the shorter hole loop is checked.
            List<List<KeyValuePair<IntVector2D, DirectionType>>> sorted = outlines.OrderByDescending(o => o.Count).ToList();

            if (sorted.Count > 0)
            {
                // Cells already claimed by loops that have been accepted for drawing.
                HashSet<IntVector2D> closed = new HashSet<IntVector2D>();

                for (int i = 0; i < sorted.Count(); i++)
                {
                    List<KeyValuePair<IntVector2D, DirectionType>> outline = sorted[i];
                    bool isValid = true;

                    HashSet<IntVector2D> toDo = new HashSet<IntVector2D>();
                    HashSet<IntVector2D> subClosed = new HashSet<IntVector2D>();

                    toDo.Add(outline.First().Key);

                    while (toDo.Count > 0)
                    {
                        // Meeting a claimed cell means a longer loop already covers this group of
                        // cells. For example, with an outer loop of 20 edges and a hole loop of 4,
                        // the hole loop's fill starts inside the claimed group and is rejected.
                        IntVector2D first = toDo.First();

                        // found an already closed position - we don't need this outline
                        if (closed.Contains(first))
                        {
                            isValid = false;
                            break;
                        }

                        // Neighbours are taken by grid position, not by links, so the fill covers
                        // the whole 4-connected group of reachable cells that contains the start
                        // cell.
                        IntVector2D north = first + DirectionType.North.ToVector();
                        IntVector2D south = first + DirectionType.South.ToVector();
                        IntVector2D west = first + DirectionType.West.ToVector();
                        IntVector2D east = first + DirectionType.East.ToVector();

                        IsPositionValid(outlinedArea, subClosed, north, toDo);
                        IsPositionValid(outlinedArea, subClosed, south, toDo);
                        IsPositionValid(outlinedArea, subClosed, west, toDo);
                        IsPositionValid(outlinedArea, subClosed, east, toDo);

                        toDo.Remove(first);
                        subClosed.Add(first);
                    }

                    // Claims the filled cells; any overlap with an earlier loop marks this loop as
                    // rejected, although the cells that did not overlap are still added to closed.
                    if (isValid)
                    {
                        foreach (IntVector2D next in subClosed)
                        {
                            if (closed.Contains(next))
                            {
                                isValid = false;
                            }
                            else
                            {
                                closed.Add(next);
                            }
                        }
                    }

                    if (isValid)
                    {
                        // Only loops that passed both checks get a mesh object.
                        GenerateOutlineMesh(outline);
                    }
                }
            }
        }

        private static void IsPositionValid(ICellPositionSet outlinedArea, HashSet<IntVector2D> closed, 
            IntVector2D position, HashSet<IntVector2D> toDo)
        {
            if (!closed.Contains(position) && !toDo.Contains(position) && outlinedArea.ReachableCells.Contains(position))
            {
                toDo.Add(position);
            }
        }

        /// <summary>
        /// Destroys every marker object and empties the list; Unity's Object.Destroy removes them
        /// at the end of the current frame.
        /// </summary>
        public void Dispose()
        {
            foreach (GameObject marker in mOutlineMarkers)
            {
                UnityEngine.Object.Destroy(marker);
            }
            mOutlineMarkers.Clear();
        }

        /// <summary>
        /// Same clean-up as Dispose, and also empties mOutlineSet so that the next Visualize starts
        /// from no edges.
        /// </summary>
        public void Clear()
        {
            mOutlineSet.Clear();
            foreach (GameObject marker in mOutlineMarkers)
            {
                UnityEngine.Object.Destroy(marker);
            }

            mOutlineMarkers.Clear();
        }

        /// <summary>
        /// Builds the point path for one loop. Each edge adds its start corner, the midpoint of its
        /// side and its end corner. Shared corners of consecutive edges are merged, and vertical
        /// steps are inserted where heights jump. The path is then closed and handed to
        /// UpdateLineMesh.
        /// </summary>
        private void GenerateOutlineMesh(List<KeyValuePair<IntVector2D, DirectionType>> outline)
        {
            GameObject segment = UnityEngine.Object.Instantiate(mOutlineMarkerContainer);
            segment.GetComponent<MeshRenderer>().material = mOutlineMarkerMaterial;
            MeshFilter filter = segment.GetComponent<MeshFilter>();
            filter.mesh = new Mesh();

            var outlinePoints = new List<Vector3>();

            foreach (KeyValuePair<IntVector2D, DirectionType> pair in outline)
            {
                // The cell centre in world space, lifted to the cell height plus mHeightOffset.
                // With an offset of -1, the line runs one unit below the cell surface.
                Vector3 position = mGrid.MapToWorldCoordinates(pair.Key).ToVector3();
                position = new Vector3(position.x, mGrid[pair.Key].Height + mHeightOffset, position.z);

                // Midpoint of the edge's side; LinkDirectionPositionOffset moves half a cell from
                // the centre.
                Vector3 positionNext = position + LinkDirectionPositionOffset(pair.Value);

                // Uses the height recorded on the link across this side if one exists, otherwise
                // the cell's own height stored for that side.
                IRuntimeGridLink link = mGrid[pair.Key].Links.GetByDirection(pair.Value);
                if (link != null)
                {
                    // Math.Max keeps every height at or above -9999.9.
                    positionNext.y = Math.Max(-9999.9f, link.ClosestHeightToFromCellHeight + mHeightOffset);
                }
                else
                {
                    positionNext.y = Math.Max(-9999.9f, mGrid[pair.Key].CellHeights[pair.Value] + mHeightOffset);
                }

                // The corner where this edge starts, for example NorthWest for a North edge.
                DirectionType previousDiagonal = PreviousDiagonalDirection(pair.Value);

                Vector3 positionLast = position + LinkDirectionPositionOffset(previousDiagonal);

                IRuntimeGridLink linkLast = mGrid[pair.Key].Links.GetByDirection(previousDiagonal);
                if (linkLast != null)
                {
                    positionLast.y = Math.Max(-9999.9f, linkLast.ClosestHeightToFromCellHeight + mHeightOffset);
                }
                else
                {
                    positionLast.y = Math.Max(-9999.9f, mGrid[pair.Key].CellHeights[previousDiagonal] + mHeightOffset);
                }

                bool isNew = true;

                // The start corner usually repeats the end corner of the previous edge, so it is
                // merged with the last stored point instead of being added again.
                if (outlinePoints.Any())
                {
                    Vector3 lastPosition = outlinePoints.Last();

                    Vector3 mergedPosition = positionLast;

                    // Same height and lined up on x or z: both points are averaged into the last
                    // stored point, which takes the new corner's height, and the new corner is not
                    // added.
                    if (Mathf.Abs(lastPosition.y - positionLast.y) <= SAME_HEIGHT_MARGIN &&
                        (Mathf.Abs(lastPosition.x - positionLast.x) <= SAME_HEIGHT_MARGIN || 
                         Mathf.Abs(lastPosition.z - positionLast.z) <= SAME_HEIGHT_MARGIN))
                    {
                        isNew = false;

                        mergedPosition = (lastPosition + positionLast) / 2.0f;
                        mergedPosition.y = Math.Max(-9999.9f, positionLast.y);
                        outlinePoints[outlinePoints.Count - 1] = mergedPosition;
                    }

                    // The points differ on both x and z. MergeEdgePos builds an axis-aligned
                    // corner between them at the higher of the two heights. This corner replaces
                    // the new start point if that one is higher, and otherwise replaces the last
                    // stored point.
                    if (Mathf.Abs(lastPosition.x - positionLast.x) > SAME_HEIGHT_MARGIN && 
                        Mathf.Abs(lastPosition.z - positionLast.z) > SAME_HEIGHT_MARGIN)
                    {
                        if (Mathf.Abs(lastPosition.y - positionLast.y) <= SAME_HEIGHT_MARGIN)
                        {
                            isNew = false;
                        }

                        mergedPosition = MergeEdgePos(lastPosition, positionLast, pair.Value);
                        mergedPosition.y = Math.Max(-9999.9f, positionLast.y > lastPosition.y ? positionLast.y : lastPosition.y);

                        if (positionLast.y > lastPosition.y)
                        {
                            positionLast = mergedPosition;
                        }
                        else
                        {
                            outlinePoints[outlinePoints.Count - 1] = mergedPosition;
                        }
                    }

                    // A drop of at least 0.75 times JumpObstacleMin adds a point at the new
                    // corner's x and z but at the old height, so the line runs straight down. If
                    // JumpObstacleMin were 1.0, going from height 2.0 to 1.0 exceeds 0.75 and adds
                    // that point.
                    if (lastPosition.y - positionNext.y >= mGrid.ObstacleThresholds.JumpObstacleMin * 0.75f)
                    {
                        Vector3 edge = positionLast;
                        edge.y = Math.Max(-9999.9f, lastPosition.y);
                        outlinePoints.Add(edge);
                    }
                    // A rise of the same size adds a point at the old position's x and z with the
                    // new height, so the line runs straight up.
                    if (positionNext.y - lastPosition.y >= mGrid.ObstacleThresholds.JumpObstacleMin * 0.75f)
                    {
                        Vector3 edge = lastPosition;
                        edge.y = Math.Max(-9999.9f, positionLast.y);
                        outlinePoints.Add(edge);
                    }
                }

                // Added only when neither merge case absorbed it.
                if (isNew)
                {
                    outlinePoints.Add(positionLast);
                }

                outlinePoints.Add(positionNext);


                // The corner where this edge ends, for example NorthEast for a North edge; the
                // next edge usually merges its start corner into it.
                DirectionType nextDiagonal = NextDiagonalDirection(pair.Value);

                Vector3 positionNextLast = position + LinkDirectionPositionOffset(nextDiagonal);

                IRuntimeGridLink linkNextLast = mGrid[pair.Key].Links.GetByDirection(nextDiagonal);
                if (linkNextLast != null)
                {
                    positionNextLast.y = Math.Max(-9999.9f, linkNextLast.ClosestHeightToFromCellHeight + mHeightOffset);
                }
                else
                {
                    positionNextLast.y = Math.Max(-9999.9f, mGrid[pair.Key].CellHeights[nextDiagonal] + mHeightOffset);
                }

                outlinePoints.Add(positionNextLast);
            }

            {
                // Repeats the merge and step handling for the first edge's start corner, so that
                // the end of the path joins its beginning.
                Vector3 position = mGrid.MapToWorldCoordinates(outline[0].Key).ToVector3();
                // y is set to zero because both derived points below get their heights assigned
                // explicitly.
                position = new Vector3(position.x, 0.0f, position.z);

                IRuntimeGridLink link = mGrid[outline[0].Key].Links.GetByDirection(outline[0].Value);

                Vector3 positionNext = position + LinkDirectionPositionOffset(outline[0].Value);
                if (link != null)
                {
                    positionNext.y = link.ClosestHeightToFromCellHeight + mHeightOffset;
                }
                else
                {
                    positionNext.y = mGrid[outline[0].Key].CellHeights[outline[0].Value] + mHeightOffset;
                }

                DirectionType previousDiagonal = PreviousDiagonalDirection(outline[0].Value);

                Vector3 positionLast = position + LinkDirectionPositionOffset(previousDiagonal);

                IRuntimeGridLink linkLast = mGrid[outline[0].Key].Links.GetByDirection(previousDiagonal);
                if (linkLast != null)
                {
                    positionLast.y = Math.Max(-9999.9f, linkLast.ClosestHeightToFromCellHeight + mHeightOffset);
                }
                else
                {
                    positionLast.y = Math.Max(-9999.9f, mGrid[outline[0].Key].CellHeights[outline[0].Value] + mHeightOffset);
                }

                bool isNew = true;

                if (outlinePoints.Any())
                {
                    Vector3 lastPosition = outlinePoints.Last();

                    Vector3 mergedPosition = positionLast;

                    if (Mathf.Abs(lastPosition.y - positionLast.y) <= SAME_HEIGHT_MARGIN &&
                        (Mathf.Abs(lastPosition.x - positionLast.x) <= SAME_HEIGHT_MARGIN ||
                         Mathf.Abs(lastPosition.z - positionLast.z) <= SAME_HEIGHT_MARGIN))
                    {
                        isNew = false;

                        mergedPosition = (lastPosition + positionLast) / 2.0f;
                        mergedPosition.y = Math.Max(-9999.9f, positionLast.y);
                        outlinePoints[outlinePoints.Count - 1] = mergedPosition;
                    }

                    if (Mathf.Abs(lastPosition.x - positionLast.x) > SAME_HEIGHT_MARGIN &&
                        Mathf.Abs(lastPosition.z - positionLast.z) > SAME_HEIGHT_MARGIN)
                    {
                        if (Mathf.Abs(lastPosition.y - positionLast.y) <= SAME_HEIGHT_MARGIN)
                        {
                            isNew = false;
                        }

                        mergedPosition = MergeEdgePos(lastPosition, positionLast, outline[0].Value);
                        mergedPosition.y = Math.Max(-9999.9f, positionLast.y > lastPosition.y ? positionLast.y : lastPosition.y);

                        if (positionLast.y > lastPosition.y)
                        {
                            positionLast = mergedPosition;
                        }
                        else
                        {
                            outlinePoints[outlinePoints.Count - 1] = mergedPosition;
                        }
                    }

                    // Same step checks as inside the loop, here with a factor of 0.8 times
                    // JumpObstacleMin.
                    if (lastPosition.y - positionNext.y >= mGrid.ObstacleThresholds.JumpObstacleMin * 0.8f)
                    {
                        Vector3 edge = positionLast;
                        edge.y = Math.Max(-9999.9f, lastPosition.y);
                        outlinePoints.Add(edge);
                    }
                    if (positionNext.y - lastPosition.y >= mGrid.ObstacleThresholds.JumpObstacleMin * 0.8f)
                    {
                        Vector3 edge = lastPosition;
                        edge.y = Math.Max(-9999.9f, positionLast.y);
                        outlinePoints.Add(edge);
                    }
                }

                if (isNew)
                {
                    outlinePoints.Add(positionLast);
                }

                // Repeats the first point so the path forms a closed loop; UpdateLineMesh relies
                // on this when it picks the neighbours of the first and last points.
                outlinePoints.Add(outlinePoints[0]);

                UpdateLineMesh(filter.mesh, outlinePoints);

                // Stored so that Clear and Dispose can destroy the object later.
                mOutlineMarkers.Add(segment);
            }
        }

        /// <summary>
        /// Builds an axis-aligned corner from two diagonal points. For North and South edges it
        /// takes x from the stored point and z from the new one, and for East and West the other
        /// way round. y is left at zero for the caller to set, and non-cardinal directions give the
        /// zero vector.
        /// </summary>
        private Vector3 MergeEdgePos(Vector3 lastAddedOutlinePoint, Vector3 linkPreCenterPos, DirectionType direction)
        {
            switch (direction)
            {
                case DirectionType.North:
                    return new Vector3(lastAddedOutlinePoint.x, 0.0f, linkPreCenterPos.z);
                case DirectionType.West:
                    return new Vector3(linkPreCenterPos.x, 0.0f, lastAddedOutlinePoint.z);
                case DirectionType.East:
                    return new Vector3(linkPreCenterPos.x, 0.0f, lastAddedOutlinePoint.z);
                case DirectionType.South:
                    return new Vector3(lastAddedOutlinePoint.x, 0.0f, linkPreCenterPos.z);
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Builds a tube mesh: one ring of SUBDEVISIONS vertices for each path point, joined ring
        /// to ring by quads. Every vertex is coloured with mColorNormal.
        /// </summary>
        private void UpdateLineMesh(Mesh mesh, List<Vector3> outlinePoints)
        {
            mesh.Clear();

            var vertices = new List<Vector3>();
            var colors = new List<Color>();
            var indices = new List<int>();

            for (int i = 0; i < outlinePoints.Count; i++)
            {
                Vector3 position = outlinePoints[i];

                for (int j = 0; j < SUBDEVISIONS; j++)
                {
                    // Ring vertices lie on a circle of radius mRadius in the local x/y plane,
                    // starting at the top (sin 0, cos 0) and stepping 60 degrees.
                    float part = j * ANGLE_STEPS;

                    float x = mRadius * Mathf.Sin(part);
                    float y = mRadius * Mathf.Cos(part);

                    Vector3 orientation = new Vector3(x, y, 0);

                    Vector3 direction;

                    // Forward direction to the next point. The last point duplicates the first, so
                    // it looks ahead to index 1.
                    if (i < outlinePoints.Count - 1)
                    {
                        direction = (outlinePoints[i + 1] - outlinePoints[i]).normalized;
                    }
                    else
                    {
                        direction = (outlinePoints[1] - outlinePoints[i]).normalized;
                    }

                    // Adds the incoming direction to the outgoing one and normalises the sum. Each
                    // ring then faces the bisector, which avoids pinching the tube at corners.
                    if (i != 0)
                    {
                        Vector3 backDirection = (outlinePoints[i - 1] - outlinePoints[i]).normalized * -1;
                        direction = direction + 1 * backDirection;
                        direction.Normalize();
                    }
                    else
                    {
                        // The first point's predecessor is Count-2, because Count-1 is its own
                        // duplicate.
                        Vector3 backDirection = (outlinePoints[outlinePoints.Count - 2] - outlinePoints[0]).normalized * -1;
                        direction = direction + 1 * backDirection;
                        direction.Normalize();
                    }

                    // Opposite directions cancel to a zero vector; LookRotation is skipped then
                    // and the ring stays unrotated.
                    if (direction.magnitude != 0)
                    {
                        orientation = Quaternion.LookRotation(direction, Vector3.up) * orientation;
                    }

                    orientation += position;
                    vertices.Add(orientation);

                    // SkillMode has no rage mode, so the outline keeps the normal color.
                    Color color = mColorNormal;
                    colors.Add(color);
                }
            }

            {
                int index = 0;
                // Runs (Count-1)*6 times, once per vertex of every ring except the last, and adds
                // two triangles per vertex joining ring k to ring k+1. For example, index 5 is
                // vertex 5 of ring 0, next is 0, and the triangles are (5, 11, 6) and (5, 6, 0),
                // which wraps the quad back to the ring's first vertex.
                for (int i = 0; i < (outlinePoints.Count - 1) * 2 * 6; i += 2)
                {
                    int segment = index / 6;

                    indices.Add(index);
                    indices.Add(index + SUBDEVISIONS);
                    int next = (index + 1) % 6;
                    indices.Add(next + segment * 6 + SUBDEVISIONS);
                    indices.Add(index);
                    indices.Add(next + segment * 6 + SUBDEVISIONS);
                    indices.Add(next + segment * 6);

                    index++;
                }

                // The vertex and colour lists have equal length, one entry per ring vertex, as
                // Mesh.SetColors requires.
                mesh.SetVertices(vertices);
                mesh.SetIndices(indices.ToArray(), MeshTopology.Triangles, 0);
                mesh.SetColors(colors);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks clockwise from startPoint through validPoints to build one loop. It tries the next
        /// side of the same cell, then a diagonal neighbour for a concave corner, then the straight
        /// neighbour for a straight run. It returns when every edge has been used, when the next
        /// step would revisit an edge already in the loop, or when no continuation exists.
        /// </summary>
        private List<KeyValuePair<IntVector2D, DirectionType>> CalculateOutline(KeyValuePair<IntVector2D, DirectionType> startPoint,
            List<KeyValuePair<IntVector2D, DirectionType>> validPoints)
        {
            List<KeyValuePair<IntVector2D, DirectionType>> outline = new List<KeyValuePair<IntVector2D, DirectionType>>();
            outline.Add(startPoint);

            KeyValuePair<IntVector2D, DirectionType> lastPosition = startPoint;

            while (true)
            {
                if (lastPosition.Key == startPoint.Key && lastPosition.Value == startPoint.Value && outline.Count > 1)
                {
                    return outline;
                }
                // Every candidate edge is already in the loop. For a single isolated cell, the
                // four sides are added in clockwise order and this check ends the walk at count 4.
                if (validPoints.Count == outline.Count)
                {
                    return outline;
                }

                // Turning clockwise around the same cell handles an outer corner; for example,
                // after a North edge the East side of the same cell is tried.
                DirectionType nextDir = NextDirection(lastPosition.Value);

                KeyValuePair<IntVector2D, DirectionType> nextPosition = new KeyValuePair<IntVector2D, DirectionType>(lastPosition.Key, nextDir);

                if (validPoints.Contains(nextPosition) && !outline.Contains(nextPosition))
                {
                    outline.Add(nextPosition);
                    lastPosition = nextPosition;
                }
                else
                {
                    // The same-cell side is not a new border edge, so the walk looks for a
                    // continuation in a neighbouring cell.
                    var currentCellLinks = mGrid[lastPosition.Key].Links;
                    if (currentCellLinks != null)
                    {
                        // The diagonal neighbour in the turning direction, for example NorthEast
                        // from a North edge; a link there means the border turns inward around
                        // that cell.
                        DirectionType nextCellDir = NextDiagonalDirection(lastPosition.Value);
                        var nextCellLink = currentCellLinks.GetByDirection(nextCellDir);

                        if (nextCellLink == null)
                        {
                            // Without a diagonal link, a same-cell candidate that is a border edge
                            // can only be one already in the loop, so the loop is complete.
                            if (validPoints.Contains(nextPosition))
                            {
                                if (outline.Contains(nextPosition))
                                {
                                    return outline;
                                }

                                outline.Add(nextPosition);
                                lastPosition = nextPosition;
                            }
                            else
                            {
                                // Looks for the straight neighbour across the side the walk would
                                // turn to; a link there means the border continues straight along
                                // that neighbour's side in the same direction.
                                nextCellLink = currentCellLinks.GetByDirection(nextDir);

                                if (nextCellLink == null)
                                {
                                    nextPosition = new KeyValuePair<IntVector2D, DirectionType>(lastPosition.Key, nextDir);

                                    if (validPoints.Contains(nextPosition))
                                    {
                                        if (outline.Contains(nextPosition))
                                        {
                                            return outline;
                                        }

                                        outline.Add(nextPosition);
                                        lastPosition = nextPosition;
                                    }
                                }
                                else
                                {
                                    // Keeps the current side but moves to the neighbouring cell,
                                    // continuing a straight border.
                                    nextPosition = new KeyValuePair<IntVector2D, DirectionType>(
                                        nextCellLink.Cell.Position, lastPosition.Value);

                                    if (validPoints.Contains(nextPosition))
                                    {
                                        if (outline.Contains(nextPosition))
                                        {
                                            return outline;
                                        }

                                        outline.Add(nextPosition);
                                        lastPosition = nextPosition;
                                    }
                                    else
                                    {
                                        // no valid outline indicators available
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // At a concave corner, NextDirectionAtNextCell picks which side of the
                            // diagonal cell continues the border.
                            nextPosition = new KeyValuePair<IntVector2D, DirectionType>(nextCellLink.Cell.Position,
                                NextDirectionAtNextCell(lastPosition.Value, nextCellDir));

                            if (validPoints.Contains(nextPosition))
                            {
                                if (outline.Contains(nextPosition))
                                {
                                    return outline;
                                }

                                outline.Add(nextPosition);
                                lastPosition = nextPosition;
                            }
                            else
                            {
                                nextCellLink = currentCellLinks.GetByDirection(nextDir);

                                if (nextCellLink == null)
                                {
                                    nextPosition = new KeyValuePair<IntVector2D, DirectionType>(lastPosition.Key, nextDir);

                                    if (validPoints.Contains(nextPosition))
                                    {
                                        if (outline.Contains(nextPosition))
                                        {
                                            return outline;
                                        }

                                        outline.Add(nextPosition);
                                        lastPosition = nextPosition;
                                    }
                                }
                                else
                                {
                                    nextPosition = new KeyValuePair<IntVector2D, DirectionType>(nextCellLink.Cell.Position, 
                                        lastPosition.Value);

                                    if (validPoints.Contains(nextPosition))
                                    {
                                        if (outline.Contains(nextPosition))
                                        {
                                            return outline;
                                        }

                                        outline.Add(nextPosition);
                                        lastPosition = nextPosition;
                                    }
                                    else
                                    {
                                        // no valid outline indicators available
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
           

            // Reached only through a break, when no neighbouring edge continues the border; the
            // partial loop is returned.
            return outline;
        }

        private DirectionType NextDirection(DirectionType direction)
        {
            // Clockwise rotation of the cardinal directions, North to East to South to West; other
            // values pass through unchanged.
            switch (direction)
            {
                case DirectionType.North:
                    return DirectionType.East;
                case DirectionType.East:
                    return DirectionType.South;
                case DirectionType.South:
                    return DirectionType.West;
                case DirectionType.West:
                    return DirectionType.North;
                default:
                    return direction;
            }
        }

        private Vector3 LinkDirectionPositionOffset(DirectionType direction)
        {
            // Half-cell offsets on the x/z plane from a cell centre to the midpoint of a side or
            // to a corner. North is -0.5 on z and East is +0.5 on x. Any other value throws.
            switch (direction)
            {
                case DirectionType.North:
                    return new Vector3(0.0f, 0.0f, -0.5f);
                case DirectionType.East:
                    return new Vector3(0.5f, 0.0f, 0.0f);
                case DirectionType.South:
                    return new Vector3(0.0f, 0.0f, 0.5f);
                case DirectionType.West:
                    return new Vector3(-0.5f, 0.0f, 0.0f);
                case DirectionType.NorthWest:
                    return new Vector3(-0.5f, 0.0f, -0.5f);
                case DirectionType.NorthEast:
                    return new Vector3(0.5f, 0.0f, -0.5f);
                case DirectionType.SouthEast:
                    return new Vector3(0.5f, 0.0f, 0.5f);
                case DirectionType.SouthWest:
                    return new Vector3(-0.5f, 0.0f, 0.5f);
                default:
                    throw new ArgumentOutOfRangeException("direction", direction, null);
            }
        }

        /// <summary>
        /// Return the next diagonal direction
        /// </summary>
        private DirectionType NextDiagonalDirection(DirectionType direction)
        {
            // The corner reached by turning clockwise from a side, for example North to NorthEast;
            // non-cardinal values pass through unchanged.
            switch (direction)
            {
                case DirectionType.North:
                    return DirectionType.NorthEast;
                case DirectionType.East:
                    return DirectionType.SouthEast;
                case DirectionType.South:
                    return DirectionType.SouthWest;
                case DirectionType.West:
                    return DirectionType.NorthWest;
                default:
                    return direction;
            }
        }

        private DirectionType PreviousDiagonalDirection(DirectionType direction)
        {
            // The corner reached by turning anticlockwise from a side, for example North to
            // NorthWest, which is where that side's edge begins; non-cardinal values pass through
            // unchanged.
            switch (direction)
            {
                case DirectionType.North:
                    return DirectionType.NorthWest;
                case DirectionType.East:
                    return DirectionType.NorthEast;
                case DirectionType.South:
                    return DirectionType.SouthEast;
                case DirectionType.West:
                    return DirectionType.SouthWest;
                default:
                    return direction;
            }
        }

        private DirectionType NextDirectionAtNextCell(DirectionType direction, DirectionType diagonalDirection)
        {
            // Chooses the side of the diagonal neighbour that the walk continues on. For example,
            // a North edge with a NorthEast neighbour continues on that cell's West side, while
            // any other side there continues on its South side. Unmatched diagonals return the
            // input direction.
            switch (diagonalDirection)
            {
                case DirectionType.NorthWest:
                    {
                        if (direction == DirectionType.West)
                        {
                            return DirectionType.South;
                        }
                        return DirectionType.East;
                    }
                case DirectionType.NorthEast:
                    {
                        if (direction == DirectionType.North)
                        {
                            return DirectionType.West;
                        }
                        return DirectionType.South;
                    }
                case DirectionType.SouthEast:
                    {
                        if (direction == DirectionType.South)
                        {
                            return DirectionType.West;
                        }
                        return DirectionType.North;
                    }
                case DirectionType.SouthWest:
                    {
                        if (direction == DirectionType.South)
                        {
                            return DirectionType.East;
                        }
                        return DirectionType.North;
                    }
                default:
                    return direction;
            }
        }

        private bool IsOutline(ICellPositionSet outlinedArea, IntVector2D cell, DirectionType direction)
        {
            // A side counts as border unless a link in that direction leads to a cell in the
            // reachable set; a side with no link, or a link to an unreachable cell, is border.
            IRuntimeGridLink link = mGrid[cell].Links.GetByDirection(direction);
            if (link != null)
            {
                if (outlinedArea.ReachableCells.Contains(link.Cell.Position))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
