/*
 * Samples a grid of cells against Unity physics colliders and writes the results into a
 * GridViewModel and its CellViewModels. SampleGrid walks every cell. It casts down and up through
 * the cell centre and pairs both sets of hits per collider with HitColliderMatcher. It then sweeps
 * small sphere casts over eight border points and eight points pulled slightly inward, and finally
 * casts for an audio environment. The Evaluate methods send each matched collider either to
 * SaveInteractiveObjectHit, which appends to the grid's shared InteractiveObjectHits list, or to
 * the cell's merge methods through the GameLogicParametersHolder found in its parents.
 * SampleHeightGrid is a separate pass that returns one vertex per cell corner at the highest
 * collider height found there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Unity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Holds only the target view model and a default walkability; per-cell results are written
    /// into the cells, so calling SampleGrid again resets and rewrites them.
    /// </summary>
    public class GridSampling
    {
        /// <summary>
        /// Plain holder pairing a world object root with an integer grid position.
        /// </summary>
        public class WorldObjectHit
        {
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.WorldObjects.WorldObjectRoot Root;
            public IntVector2D GridPosition;
        }

        /// <summary>
        /// One record per interactive-object collider found at a sample point, collected by
        /// SaveInteractiveObjectHit into the grid's InteractiveObjectHits list.
        /// </summary>
        public class InteractiveObjectHit
        {
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects.InteractiveObjectRoot Root;
            /// <summary>
            /// Set only on centre hits, and only from a component on the hit collider's own object,
            /// not from its parents.
            /// </summary>
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects.InteractiveObjectBlockade Blockade;
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects.InteractiveObjectState State;
            /// <summary>
            /// Like Blockade, filled only for centre hits and only from the collider's own object.
            /// </summary>
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects.InteractiveObjectSkill Skills;
            public RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects.InteractiveObjectValidLink ValidLink;
            /// <summary>
            /// Taken from the collider's parents; left null when there is none.
            /// </summary>
            public GameLogicParametersHolder GameLogicParameters;
            /// <summary>
            /// Height where the upward cast met the collider, snapped to 0 within MIN_HEIGHT; reads
            /// 0 when only the downward cast hit it, because the empty slot is a default RaycastHit
            /// with a zero point.
            /// </summary>
            public float BottomUpHeight;
            /// <summary>
            /// Height where the downward cast met the collider, snapped the same way.
            /// </summary>
            public float TopDownHeight;
            /// <summary>
            /// Copied from the cell's Position, which is the cell's origin corner rather than the
            /// point that was sampled.
            /// </summary>
            public Vector2 GridPosition;
            /// <summary>
            /// South for centre hits, otherwise the direction of the border point whose sphere cast
            /// found the collider.
            /// </summary>
            public DirectionType Direction;
            /// <summary>
            /// True for hits from the centre ray in EvaluateCellHits, false for hits from the eight
            /// border points.
            /// </summary>
            public bool IsCenter;
        }

        /// <summary>
        /// Full vertical span of each cast pair; with 50 the casts reach from y = +25 down to y =
        /// −25 around the sample point, see RayCastTo.
        /// </summary>
        public const float DefaultSamplingDistance = 50;

        /// <summary>
        /// Radius of the sphere casts used at the border and inward scan points; the centre, height
        /// and audio scans use thin rays instead.
        /// </summary>
        private const float RADIUS = 0.01f;

        /// <summary>
        /// Heights whose absolute value is below this are snapped to 0 by GetHeightFromRaycast.
        /// </summary>
        private const float MIN_HEIGHT = 0.01f;

        /// <summary>
        /// World size of one cell; every offset table below is scaled by it.
        /// </summary>
        private const float CELL_SIDE_LENGTH = 1.0f;
        /// <summary>
        /// Half a cell, 0.5, used for edge midpoints and the cell centre.
        /// </summary>
        private const float CELL_HALF = CELL_SIDE_LENGTH * 0.5f;
        /// <summary>
        /// Inward pull of the height-scan corner points, which puts each corner ray inside the
        /// cell's own square, e.g. the NorthEast corner is cast at (0.999, 0.999).
        /// </summary>
        private const float HEIGHT_SCAN_OFFSET = 0.001f;
        /// <summary>
        /// Inward pull of the additional scan points, e.g. North is sampled at (0.9, 0.5) instead
        /// of the edge point (1, 0.5).
        /// </summary>
        private const float ADDITIONAL_CELL_SCAN_OFFSET = 0.1f;
        /// <summary>
        /// Eight sample points on the cell border, as offsets in (x, 0, z) from the cell's origin
        /// corner. North is the +x edge and East the +z edge, while the corners use 0 or 1 on both
        /// axes, e.g. NorthEast is (1, 0, 1) and SouthWest (0, 0, 0). SampleHeightGrid also reads
        /// the corner entries as exact vertex positions.
        /// </summary>
        private static Dictionary<DirectionType, Vector3> sDirections = new Dictionary<DirectionType, Vector3>(DirectionTypeEqualityComparer.Instance)
                                                                                 {
                                                                                     {
                                                                                         DirectionType.North,
                                                                                         new Vector3(1, 0, CELL_HALF) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.NorthEast,
                                                                                         new Vector3(1, 0, 1) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.East,
                                                                                         new Vector3(CELL_HALF, 0, 1) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.SouthEast,
                                                                                         new Vector3(0, 0, 1) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.South,
                                                                                         new Vector3(0, 0, CELL_HALF) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.SouthWest,
                                                                                         new Vector3(0, 0, 0) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.West,
                                                                                         new Vector3(CELL_HALF, 0, 0) * CELL_SIDE_LENGTH
                                                                                     },
                                                                                     {
                                                                                         DirectionType.NorthWest,
                                                                                         new Vector3(1, 0, 0) * CELL_SIDE_LENGTH
                                                                                     }
                                                                                 };

        /// <summary>
        /// The same eight points pulled inside the cell. Edge midpoints move 0.1 inward along one
        /// axis and corners move 0.1 along both, e.g. SouthEast becomes (0.1, 0, 0.9).
        /// </summary>
        private static Dictionary<DirectionType, Vector3> sAdditionalCellScanDirections = new Dictionary<DirectionType, Vector3>(DirectionTypeEqualityComparer.Instance)
                                                                                                  {
                                                                                                      {
                                                                                                          DirectionType.North,
                                                                                                          new Vector3(1 - ADDITIONAL_CELL_SCAN_OFFSET, 0, 0.5f) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.NorthEast,
                                                                                                          new Vector3(1 - ADDITIONAL_CELL_SCAN_OFFSET, 0, 1 - ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.East,
                                                                                                          new Vector3(0.5f, 0, 1 - ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.SouthEast,
                                                                                                          new Vector3(0 + ADDITIONAL_CELL_SCAN_OFFSET, 0, 1 - ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.South,
                                                                                                          new Vector3(0 + ADDITIONAL_CELL_SCAN_OFFSET, 0, 0.5f) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.SouthWest,
                                                                                                          new Vector3(0 + ADDITIONAL_CELL_SCAN_OFFSET, 0, 0 + ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.West,
                                                                                                          new Vector3(0.5f, 0, 0 + ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      },
                                                                                                      {
                                                                                                          DirectionType.NorthWest,
                                                                                                          new Vector3(1 - ADDITIONAL_CELL_SCAN_OFFSET, 0, 0 + ADDITIONAL_CELL_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                      }
                                                                                                  };
        /// <summary>
        /// Only the four corners, each pulled 0.001 inward, used by SampleHeightGrid to aim its
        /// height rays.
        /// </summary>
        private static readonly Dictionary<DirectionType, Vector3> sHeightScanOffsetDirections = new Dictionary<DirectionType, Vector3>(DirectionTypeEqualityComparer.Instance)
                                                                                                {
                                                                                                    {
                                                                                                        DirectionType.SouthWest,
                                                                                                        new Vector3(0 + HEIGHT_SCAN_OFFSET, 0, 0 + HEIGHT_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                    },
                                                                                                    {
                                                                                                        DirectionType.SouthEast,
                                                                                                        new Vector3(0 + HEIGHT_SCAN_OFFSET, 0, 1 - HEIGHT_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                    },
                                                                                                    {
                                                                                                        DirectionType.NorthWest,
                                                                                                        new Vector3(1 - HEIGHT_SCAN_OFFSET, 0, 0 + HEIGHT_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                    },
                                                                                                    {
                                                                                                        DirectionType.NorthEast,
                                                                                                        new Vector3(1 - HEIGHT_SCAN_OFFSET, 0, 1 - HEIGHT_SCAN_OFFSET) * CELL_SIDE_LENGTH
                                                                                                    }
                                                                                                };

        /// <summary>
        /// Layer index looked up by name on every access; all grid sampling casts are masked to
        /// this one layer through 1 &lt;&lt; index.
        /// </summary>
        private static int GridColliderLayer => LayerMask.NameToLayer("Grid Collider");



        /// <summary>
        /// Layer holding the audio environment colliders read at the end of each cell's sampling.
        /// </summary>
        private static int AudioEffectsLayer => LayerMask.NameToLayer("AudioEffects");

        /// <summary>
        /// Supplies the cells to walk and receives the interactive object hits.
        /// </summary>
        private readonly GridViewModel mGridViewModel;
        /// <summary>
        /// Walkability given to a cell, and to its still unassigned neighbour links, when nothing
        /// is hit under the cell centre.
        /// </summary>
        private readonly CellWalkableType mDefaultCellWalkableType;

        public GridSampling(GridViewModel gridViewModel, CellWalkableType defaultCellWalkableType)
        {
            mGridViewModel = gridViewModel;
            mDefaultCellWalkableType = defaultCellWalkableType;
        }

        /// <summary>
        /// Runs the full sampling pass over every cell. One HitColliderMatcher is reused
        /// throughout, so each hits dictionary stays valid only until the next Calculate call, and
        /// every evaluation consumes it before the next cast pair. For each cell the order is
        /// reset, centre rays, eight border sphere casts, eight inward sphere casts, then the audio
        /// ray.
        /// </summary>
        public void SampleGrid(float samplingDistance)
        {
            // Interactive object hits build up across all cells, so the list is emptied once per
            // pass rather than once per cell.
            mGridViewModel.InteractiveObjectHits.Clear();

            HitColliderMatcher hitColliderMatcher = new HitColliderMatcher();
            foreach (CellViewModel cellViewModel in mGridViewModel.Cells)
            {
                // The reset happens before any merge on this cell, so the merges below start from
                // the state Reset leaves.
                cellViewModel.Reset();
                float x = cellViewModel.Position.x;
                float y = cellViewModel.Position.y;
                Vector3 raycastPos = RaycastOriginCellCenter(x, y);

                // Both rays cover the same vertical span from opposite ends (see RayCastTo). The
                // downward ray meets the top surfaces of colliders and the upward ray meets their
                // undersides.
                RaycastHit[] topDownHits = RayCastTo(raycastPos, samplingDistance, 1 << GridColliderLayer, Vector3.down);
                RaycastHit[] bottomUpHits = RayCastTo(raycastPos, -samplingDistance, 1 << GridColliderLayer, Vector3.up);
                // Keys are the distinct colliders hit by either ray; a collider seen by only one
                // ray still gets an entry.
                Dictionary<Collider, RaycastHit[]> hits = hitColliderMatcher.Calculate(topDownHits, bottomUpHits);

                //No Hit
                if (hits.Count == 0)
                {
                    // A cell with no grid collider under its centre takes the default walkability. It skips
                    // every direction, additional and audio scan, so its AudioEnvironment keeps
                    // whatever Reset left.
                    cellViewModel.Walkability = mDefaultCellWalkableType;

                    // Only links that are still Unassigned take the default; links that already
                    // carry a walkability keep it.
                    foreach (KeyValuePair<NeighbourRelation, LinkViewModel> neighbourLinkViewPair in cellViewModel.NeighbourLinks)
                    {
                        if (neighbourLinkViewPair.Value.Walkability == CellWalkableType.Unassigned)
                        {
                            neighbourLinkViewPair.Value.Walkability = mDefaultCellWalkableType;
                        }
                    }

                    continue;
                }

                // Walkability is read from the nearest GameLogicParametersHolder in the collider's
                // parents; colliders without one, or with Unassigned, count toward neither this
                // flag nor the next.
                bool unwalkableColliderExistsInCell = hits.Keys.Any(c => c.gameObject.layer == GridColliderLayer &&
                                                                         c.gameObject.GetComponentInParent<GameLogicParametersHolder>() != null &&
                                                                         c.gameObject.GetComponentInParent<GameLogicParametersHolder>().Walkability == CellWalkableType.NotWalkable);
                bool walkableColliderExists = hits.Keys.Any(c => c.gameObject.layer == GridColliderLayer &&
                                                                 c.gameObject.GetComponentInParent<GameLogicParametersHolder>() != null &&
                                                                 c.gameObject.GetComponentInParent<GameLogicParametersHolder>().Walkability == CellWalkableType.Walkable);
                bool interactiveObjectColliderExists = hits.Keys.Any(c => c.gameObject.layer == GridColliderLayer && 
                                                                 c.gameObject.GetComponentInParent<InteractiveObjectRoot>() != null);

                // Flagged only when the centre sees both a Walkable and a NotWalkable collider and
                // no interactive object, e.g. an overlapping walkable floor and unwalkable block
                // set it, while any interactive object collider at the centre clears it.
                if (unwalkableColliderExistsInCell && walkableColliderExists && !interactiveObjectColliderExists)
                {
                    cellViewModel.IncoherentWalkabilityCollider = true;
                }
                else
                {
                    cellViewModel.IncoherentWalkabilityCollider = false;
                }

                // Centre hits feed line of sight, logic parameters and cell height, and record
                // centre interactive object hits.
                EvaluateCellHits(hits, cellViewModel);

                // The cell's origin corner at y = 0; the offset tables are added to it.
                Vector3 position = new Vector3(cellViewModel.Position.x, 0 , cellViewModel.Position.y);

                // Each border point gets a down and up sphere cast pair; interactive objects found
                // here are recorded with that point's direction.
                foreach (KeyValuePair<DirectionType, Vector3> keyValuePair in sDirections)
                {
                    topDownHits = SphereCastTo(keyValuePair.Value + position, samplingDistance, 1 << GridColliderLayer, Vector3.down);
                    bottomUpHits = SphereCastTo(keyValuePair.Value + position, -samplingDistance, 1 << GridColliderLayer, Vector3.up);
                    hits = hitColliderMatcher.Calculate(topDownHits, bottomUpHits);

                    EvaluateDirectionHits(hits, cellViewModel, keyValuePair.Key);
                }

                // Inward points only add per-direction height data; interactive objects found here
                // are ignored.
                foreach (KeyValuePair<DirectionType, Vector3> keyValuePair in sAdditionalCellScanDirections)
                {
                    topDownHits = SphereCastTo(keyValuePair.Value + position, samplingDistance, 1 << GridColliderLayer, Vector3.down);
                    bottomUpHits = SphereCastTo(keyValuePair.Value + position, -samplingDistance, 1 << GridColliderLayer, Vector3.up);
                    hits = hitColliderMatcher.Calculate(topDownHits, bottomUpHits);

                    EvaluateAdditionalCellHits(hits, cellViewModel, keyValuePair.Key);
                }

                // Cast from the cell's origin corner rather than its centre, downward only, and on
                // the audio layer.
                RaycastHit[] audioEffectHits = RayCastTo(position, samplingDistance, 1 << AudioEffectsLayer, Vector3.down);
                EvaluateAudioEffectHits(cellViewModel, audioEffectHits);
            }
        }

        /// <summary>
        /// Takes the first hit, in the order the array holds them, whose parents carry an
        /// AudioEnvironmentBehaviour, and stops there; with no such hit the cell's AudioEnvironment
        /// is left unchanged.
        /// </summary>
        private void EvaluateAudioEffectHits(CellViewModel cell, RaycastHit[] audioEffectHits)
        {
            foreach (RaycastHit hit in audioEffectHits)
            {
                AudioEnvironmentBehaviour effect = hit.transform.GetComponentInParent<AudioEnvironmentBehaviour>();
                if (effect != null)
                {
                    cell.AudioEnvironment = effect.Environment;
                    return;
                }
            }
        }

        /// <summary>
        /// Centre of the cell whose origin corner is (x, y), at height 0, e.g. cell (3, 7) gives
        /// (3.5, 0, 7.5).
        /// </summary>
        public static Vector3 RaycastOriginCellCenter(float x, float y)
        {
            return new Vector3(x + CELL_HALF, 0, y + CELL_HALF) * CELL_SIDE_LENGTH;
        }

        /// <summary>
        /// Builds a list of height vertices, four per cell, one per corner, without touching the
        /// view models or depending on SampleGrid. Rays are cast just inside each corner, but each
        /// vertex is placed on the exact corner taken from sDirections.
        /// </summary>
        public List<Vector3> SampleHeightGrid(float samplingDistance)
        {
            HitColliderMatcher hitColliderMatcher = new HitColliderMatcher();
            List<Vector3> vertices = new List<Vector3>();

            foreach (CellViewModel cellViewModel in mGridViewModel.Cells)
            {
                Vector3 position = new Vector3(cellViewModel.Position.x, 0, cellViewModel.Position.y);

                foreach (KeyValuePair<DirectionType, Vector3> directionOffset in sHeightScanOffsetDirections)
                {
                    RaycastHit[] topDownHits = RayCastTo(directionOffset.Value + position, samplingDistance, 1 << GridColliderLayer, Vector3.down);
                    RaycastHit[] bottomUpHits = RayCastTo(directionOffset.Value + position, -samplingDistance, 1 << GridColliderLayer, Vector3.up);
                    Dictionary<Collider, RaycastHit[]> hits = hitColliderMatcher.Calculate(topDownHits, bottomUpHits);

                    // Kept when no collider is hit at this corner, so such vertices come out at y
                    // = −9999.
                    float height = -9999;
                    foreach (KeyValuePair<Collider, RaycastHit[]> hit in hits)
                    {
                        // Uses the downward hit only, so a collider seen only from below
                        // contributes height 0 through its empty slot. The highest collider wins,
                        // e.g. a floor at 0 and a platform at 1.5 give 1.5.
                        float currentHeight = GetHeightFromRaycast(hit.Value[0]);
                        if (currentHeight > height)
                        {
                            height = currentHeight;
                        }
                    }
                    
                    // The same key exists in both tables, so the vertex sits on the exact corner
                    // although the ray was offset by 0.001.
                    Vector3 pos = sDirections[directionOffset.Key] + position;
                    pos.y = height;

                    vertices.Add(pos);
                }
            }

            return vertices;
        }

        /// <summary>
        /// Handles the centre hits of one cell. Interactive objects are recorded as centre hits
        /// with direction South. Other colliders with a GameLogicParametersHolder add line-of-sight
        /// data and merge their parameters, and they add height only when their walkability is
        /// assigned.
        /// </summary>
        private void EvaluateCellHits(Dictionary<Collider, RaycastHit[]> hits, CellViewModel cellViewModel)
        {
            foreach (KeyValuePair<Collider, RaycastHit[]> hit in hits)
            {
                Collider collider = hit.Key;
                RaycastHit topDownHit = hit.Value[0];
                RaycastHit bottomUpHit = hit.Value[1];

                float topDownHeight = GetHeightFromRaycast(topDownHit);

                //Gridtile Objects
                if (collider.gameObject.layer == GridColliderLayer)
                {
                    if (collider.gameObject.GetComponentInParent<InteractiveObjectRoot>())
                    {
                        SaveInteractiveObjectHit(collider, cellViewModel, topDownHit, bottomUpHit, topDownHeight, DirectionType.South, true);
                        continue;
                    }

                    // Skips colliders seen only by the upward ray; their top-down slot is empty,
                    // so there is no top surface to read.
                    if (topDownHit.collider == null)
                        continue;

                    GameLogicParametersHolder parameters = topDownHit.collider.gameObject.GetComponentInParent<GameLogicParametersHolder>();
                    if (parameters != null)
                    {
                        float bottomUpHeight = GetHeightFromRaycast(bottomUpHit);

                        // Line of sight receives both the top and the underside height of the
                        // collider at the cell centre.
                        cellViewModel.AddLineOfSightData(parameters.LineOfSight, topDownHeight, bottomUpHeight);
                        cellViewModel.MergeCellLogicParameters(parameters);

                        // Unassigned colliders have already merged parameters and line of sight
                        // above but leave the cell height alone.
                        if (parameters.Walkability != CellWalkableType.Unassigned)
                        {
                            cellViewModel.MergeCellHeight(topDownHeight, topDownHit.normal, parameters.Walkability);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles one inward scan point: interactive objects are skipped and every other collider
        /// goes to EvaluateAdditionalCellScanGridColliderHit.
        /// </summary>
        private void EvaluateAdditionalCellHits(Dictionary<Collider, RaycastHit[]> hits, CellViewModel cellViewModel, DirectionType direction)
        {
            foreach (KeyValuePair<Collider, RaycastHit[]> hit in hits)
            {
                Collider collider = hit.Key;
                RaycastHit topDownHit = hit.Value[0];
                RaycastHit bottomUpHit = hit.Value[1];

                float topDownHeight = GetHeightFromRaycast(topDownHit);

                //Gridtile Objects
                if (collider.gameObject.layer == GridColliderLayer)
                {
                    if (collider.gameObject.GetComponentInParent<InteractiveObjectRoot>())
                        continue;

                    EvaluateAdditionalCellScanGridColliderHit(cellViewModel, topDownHit, bottomUpHit, topDownHeight, direction);
                }
            }
        }

        /// <summary>
        /// Handles one border point: interactive objects become non-centre hits tagged with this
        /// direction, and every other collider goes to EvaluateGridColliderHit.
        /// </summary>
        private void EvaluateDirectionHits(Dictionary<Collider, RaycastHit[]> hits, CellViewModel cellViewModel, DirectionType direction)
        {
            foreach (KeyValuePair<Collider, RaycastHit[]> hit in hits)
            {
                Collider collider = hit.Key;
                RaycastHit topDownHit = hit.Value[0];
                RaycastHit bottomUpHit = hit.Value[1];

                float topDownHeight = GetHeightFromRaycast(topDownHit);

                //Gridtile Objects
                if (collider.gameObject.layer == GridColliderLayer)
                {
                    if (collider.gameObject.GetComponentInParent<InteractiveObjectRoot>())
                    {
                        SaveInteractiveObjectHit(collider, cellViewModel, topDownHit, bottomUpHit, topDownHeight, direction, false);
                        continue;
                    }

                    EvaluateGridColliderHit(cellViewModel, topDownHit, bottomUpHit, topDownHeight, direction);
                }
            }
        }

        /// <summary>
        /// Builds one InteractiveObjectHit and appends it to the grid's shared list; a collider
        /// found at the centre and at several border points yields one entry for each.
        /// </summary>
        private void SaveInteractiveObjectHit(
            Collider collider, 
            CellViewModel cellViewModel, 
            RaycastHit topDownHit, 
            RaycastHit bottomUpHit, 
            float topDownHeight, 
            DirectionType direction, 
            bool isCenter)
        {
            float bottomUpHeight = GetHeightFromRaycast(bottomUpHit);

            InteractiveObjectHit hit = new InteractiveObjectHit();
            hit.BottomUpHeight = bottomUpHeight;
            hit.TopDownHeight = topDownHeight;
            hit.Direction = direction;
            hit.GridPosition = cellViewModel.Position;
            hit.IsCenter = isCenter;
            hit.Root = collider.gameObject.GetComponentInParent<InteractiveObjectRoot>();
            hit.State = collider.gameObject.GetComponentInParent<InteractiveObjectState>();
            // ValidLink is read from the collider's own object only, unlike Root and State, which
            // search the parents.
            hit.ValidLink = collider.gameObject.GetComponent<InteractiveObjectValidLink>();

            var gameParameters = collider.gameObject.GetComponentInParent<GameLogicParametersHolder>();
            if (gameParameters != null)
            {
                hit.GameLogicParameters = gameParameters;
            }


            // Skills and blockade are attached only here, so only entries with IsCenter set can
            // carry them.
            if (isCenter)
            {
                InteractiveObjectSkill skills = collider.gameObject.GetComponent<InteractiveObjectSkill>();
                if (skills != null)
                {
                    hit.Skills = skills;
                }

                InteractiveObjectBlockade blockade = collider.gameObject.GetComponent<InteractiveObjectBlockade>();
                if (blockade != null)
                {
                    hit.Blockade = blockade;
                }
            }

            mGridViewModel.InteractiveObjectHits.Add(hit);
        }

        /// <summary>
        /// Snaps near-zero heights to exactly 0: an absolute y below 0.01 returns 0, so 0.004 or
        /// −0.009 give 0 while 0.02 stays 0.02. It is used for both downward and upward hits.
        /// </summary>
        private static float GetHeightFromRaycast(RaycastHit topDownHit)
        {
            if (Mathf.Abs(topDownHit.point.y) < MIN_HEIGHT)
            {
                return 0;
            }
            else
            {
                return topDownHit.point.y;
            }
        }

        /// <summary>
        /// For an inward scan point, merges only the top-down height for that direction, and only
        /// when the collider's walkability is assigned.
        /// </summary>
        private static void EvaluateAdditionalCellScanGridColliderHit(CellViewModel cellViewModel, RaycastHit topDownHit, RaycastHit bottomUpHit, float topDownHeight, DirectionType direction)
        {
            Collider collider = topDownHit.collider;
            if (collider == null)
                return;

            var gameParameters = collider.gameObject.GetComponentInParent<GameLogicParametersHolder>();
            if (gameParameters != null)
            {
                if (gameParameters.Walkability != CellWalkableType.Unassigned)
                {
                    cellViewModel.MergeAdditionalCellHeight(direction, topDownHeight);
                }
            }
            else
            {
                // A sampling-layer collider with no GameLogicParametersHolder is skipped silently
                // when a MovementTrigger is among its parents; otherwise a warning is logged and
                // the hit is ignored.
                if (collider.gameObject.GetComponentInParent<MovementTrigger>() == null)
                {
                    Debug.LogWarning(string.Format("Hit object '{0}' on sampling layer without GameLogicParametersHolder component.", topDownHit.collider.gameObject.name));
                }
            }
        }

        /// <summary>
        /// For a border point, merges the collider's logic parameters with both heights for that
        /// direction, then merges its height when walkability is assigned; the case of missing
        /// parameters is handled as in the inward scan.
        /// </summary>
        private static void EvaluateGridColliderHit(CellViewModel cellViewModel, RaycastHit topDownHit, RaycastHit bottomUpHit, float topDownHeight, DirectionType direction)
        {
            Collider collider = topDownHit.collider;
            if (collider == null)
                return;

            GameLogicParametersHolder gameParameters = collider.gameObject.GetComponentInParent<GameLogicParametersHolder>();
            if (gameParameters != null)
            {
                float bottomUpHeight = GetHeightFromRaycast(bottomUpHit);
                cellViewModel.MergeLogicParameters(gameParameters, direction, topDownHeight, bottomUpHeight);

                if (gameParameters.Walkability != CellWalkableType.Unassigned)
                {
                    cellViewModel.MergeHeight(direction, topDownHeight, gameParameters.Walkability);
                }
            }
            else
            {
                if (collider.gameObject.GetComponentInParent<MovementTrigger>() == null)
                {
                    Debug.LogWarning(string.Format("Hit object '{0}' on sampling layer without GameLogicParametersHolder component.", topDownHit.collider.gameObject.name));
                }
            }
        }

        /// <summary>
        /// Pairs the results of a downward and an upward cast by collider. Each value has two
        /// slots: [0] holds the downward hit and [1] the upward hit. A slot the collider did not
        /// appear in stays a default RaycastHit with a null collider and a zero point. The same
        /// dictionary instance is cleared and returned on every call.
        /// </summary>
        private class HitColliderMatcher
        {
            private readonly Dictionary<Collider, RaycastHit[]> mDictionary = new Dictionary<Collider, RaycastHit[]>();

            public Dictionary<Collider, RaycastHit[]> Calculate(RaycastHit[] topDown, RaycastHit[] bottomUp)
            {
                mDictionary.Clear();

                foreach (RaycastHit hit in topDown)
                {
                    RaycastHit[] tempArray = new RaycastHit[2];
                    tempArray[0] = hit;
                    // If the same collider appears twice in one array, the later hit replaces the
                    // earlier one.
                    mDictionary[hit.collider] = tempArray;
                }

                foreach (RaycastHit hit in bottomUp)
                {
                    // Colliders already seen from above get their upward hit filled in; new ones
                    // get an array whose top-down slot stays empty.
                    if (mDictionary.TryGetValue(hit.collider, out RaycastHit[] hitArray))
                    {
                        hitArray[1] = hit;
                    }
                    else
                    {
                        RaycastHit[] tempArray = new RaycastHit[2];
                        tempArray[1] = hit;
                        mDictionary[hit.collider] = tempArray;
                    }
                }

                return mDictionary;
            }
        }

        /// <summary>
        /// Sphere cast over a vertical span centred on coords.y. A positive samplingDistance with
        /// Vector3.down starts at +d/2 and travels d; a negative one with Vector3.up starts at −d/2
        /// and travels |d|. With d = 50 both cover y from +25 to −25.
        /// </summary>
        private static RaycastHit[] SphereCastTo(Vector3 coords, float samplingDistance, int layerMask, Vector3 direction)
        {
            return Physics.SphereCastAll(coords + new Vector3(0, samplingDistance / 2, 0), 
                                         RADIUS, 
                                         direction, 
                                         Mathf.Abs(samplingDistance), layerMask);
        }

        /// <summary>
        /// Ray version of SphereCastTo with the same start and length rules, e.g. RayCastTo(p, −50,
        /// mask, Vector3.up) starts at p.y − 25 and travels 50 upward.
        /// </summary>
        private static RaycastHit[] RayCastTo(Vector3 coords, float samplingDistance, int layerMask, Vector3 direction)
        {
            return Physics.RaycastAll(coords + new Vector3(0, samplingDistance / 2, 0), direction, Mathf.Abs(samplingDistance), layerMask);
        }
    }
}
