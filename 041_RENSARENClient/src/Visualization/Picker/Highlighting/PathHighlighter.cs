/*
 * Draws the active entity's planned movement path as a colored tube mesh, places a marker and a
 * tile at the destination, and flags path cells where enemy agents could see, hear or flank it.
 * Highlight first clears the seen and heard flags set by the previous call.
 * ValidateMovementPathForSeenOrHeard then records which path entries are detected. The main loop
 * turns path entries into world-space line points, each with a matching detection flag.
 * UpdateLineMesh extrudes those points into a six-sided tube, and UpdateTargetTileVisualization
 * colors and places the destination visuals. The field-of-view list, the hostile map and the
 * detected-index list are instance state shared by these steps, so the order of calls inside
 * Highlight matters.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker.Highlighting {
    /// <summary>
    /// Each Highlight call rebuilds the whole visualization from scratch. The list fields are
    /// cleared and refilled rather than reallocated.
    /// </summary>
    public class PathHighlighter : APositionHighlighter {
        
        #region Fields
        
        private const float EPSILON = 0.001f;
        /// <summary>
        /// Radius of the tube in world units; every ring of vertices lies on a circle of this
        /// radius around its line point.
        /// </summary>
        private const float RADIUS = 0.05f;
        private const int SUBDEVISIONS = 6;
        /// <summary>
        /// Lift added above a cell's Height so the line and the destination visuals float above the
        /// floor.
        /// </summary>
        private const float Y_OFFSET = 0.2f;
        /// <summary>
        /// Horizontal distance that a point on a cell boundary is pushed off the boundary midpoint
        /// when the path changes height, so the tube bends close to the ledge rather than exactly
        /// on it.
        /// </summary>
        private const float MARGIN_OFFSET = 0.15f;
        /// <summary>
        /// Larger push used instead of MARGIN_OFFSET when the height change is crossed by a ladder
        /// link.
        /// </summary>
        private const float LADDER_OFFSET = 0.425f;
        /// <summary>
        /// Sixty degrees in radians; six steps of this angle close one ring in UpdateLineMesh.
        /// </summary>
        private const float ANGLE_STEPS = 60 * Mathf.Deg2Rad;

        private const float START_END_TILE_PADDING = 0.1f;
        
        /// <summary>
        /// The line renderer prefab becomes the base class's visualization object, which provides
        /// the MeshFilter and MeshRenderer used below.
        /// </summary>
        private static readonly TileHighlighterSetup sPathSetup = new TileHighlighterSetup("Prefabs/Map/LineRenderer", string.Empty);
        private static readonly TileHighlighterSetup sPathTargetPointSetup = new TileHighlighterSetup("Prefabs/Map/PathTargetPoint", string.Empty);
        private static readonly TileHighlighterSetup sTargetTileSetup = new TileHighlighterSetup("Prefabs/Map/PathTargetQuad", string.Empty);
        
        private readonly List<Color> mColors = new List<Color>();
        private readonly List<int> mIndices = new List<int>();
        /// <summary>
        /// World-space line points in draw order. mLinePointsWithDetection holds one flag per point
        /// at the same index, so every Add or Insert must touch both lists.
        /// </summary>
        private readonly List<Vector3> mLinePoints = new List<Vector3>();
        private readonly List<bool> mLinePointsWithDetection = new List<bool>();
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly MeshFilter mMeshFilter;
        private readonly List<Vector3> mVertices = new List<Vector3>();
        private readonly RENSAREN.UnityCommons.ResourceLoading.IResourceLoader mResourceLoader;
        /// <summary>
        /// Copy of the movement path's entries, optionally extended by one entry for the clicked
        /// target cell.
        /// </summary>
        private readonly List<PathResultEntry> mEntriesToProcess = new List<PathResultEntry>();
        private readonly List<FieldOfViewComponent> mActiveTeamFieldOfViews = new List<FieldOfViewComponent>();
        /// <summary>
        /// Hostile agents seen by the team, keyed by entity so an agent visible to several team
        /// members is evaluated only once.
        /// </summary>
        private readonly Dictionary<Entity, EntityAndHeight> mHostileEntities = new Dictionary<Entity, EntityAndHeight>();
        /// <summary>
        /// Indices into the movement path's Entries where some hostile would see, hear or flank the
        /// active entity.
        /// </summary>
        private readonly List<int> mListOfPathIndicesWhereDetected = new List<int>();
        private readonly TeamInfoComponent mTeamInfoComponent;

        private readonly Color mColorNormal;
        private readonly Color mColorThreat;

        private readonly GameObject mTargetPointGameObject;
        private readonly Material mTargetPointMaterial;
        /// <summary>
        /// Alpha values read from the prefab materials at construction. Recoloring keeps them, so
        /// switching between normal and threat changes only the hue.
        /// </summary>
        private readonly float mTargetPointVisibleAlpha;
        private readonly float mTargetPointHiddenAlpha;

        private readonly GameObject mTargetTileVisulization;
        private readonly Material mTargetTileMaterial;
        private readonly float mTargetTileVisibleAlpha;
        private readonly float mTargetTileHiddenAlpha;
        #endregion

        #region Ctor & Dtor
        /// <summary>
        /// Creates the mesh, the destination marker and the tile once.
        /// UpdateTargetTileVisualization shows them and Clear hides them.
        /// </summary>
        public PathHighlighter(IPrefabFactory prefabFactory, RENSAREN.Client.Selection.IActiveEntity activeEntity, IGameworldInstance gameworldInstance, IVisualEntityRegistry visualEntityRegistry) : base(prefabFactory, activeEntity, sPathSetup) {
            mGameworldInstance = gameworldInstance;
            mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            mVisualEntityRegistry = visualEntityRegistry;
            mMeshFilter = mVisualizationObject.GetComponent<MeshFilter>();
            // A dedicated mesh marked dynamic, because its vertices, indices and colors are
            // replaced on every Highlight.
            mMeshFilter.mesh = new Mesh();
            mMeshFilter.mesh.MarkDynamic();
            mResourceLoader = new LocalResourceLoader();
            mColorThreat = ColorManager.Get(ColorManager.Scheme.PathThreat);
            mColorNormal = ColorManager.Get(ColorManager.Scheme.PathNormal);
            mTargetPointGameObject = mPrefabFactory.CreateGameObjectFromPrefab(sPathTargetPointSetup.Prefab);
            var renderer = mTargetPointGameObject.GetComponentInChildren<Renderer>();
            // In Unity, Renderer.material returns a per-renderer instance, so the later SetColor
            // calls recolor only this marker and not the shared prefab material.
            mTargetPointMaterial = renderer.material;
            mTargetPointVisibleAlpha = mTargetPointMaterial.GetColor("_OutlineColorVisible").a;
            mTargetPointHiddenAlpha = mTargetPointMaterial.GetColor("_OutlineColorHidden").a;

            mTargetTileVisulization = mPrefabFactory.CreateGameObjectFromPrefab(sTargetTileSetup.Prefab);
            var espQuadRenderer = mTargetTileVisulization.GetComponentInChildren<Renderer>();
            // Same per-renderer material instance for the destination tile.
            mTargetTileMaterial = espQuadRenderer.material;
            mTargetTileVisibleAlpha = mTargetTileMaterial.GetColor("_OutlineColorVisible").a;
            mTargetTileHiddenAlpha = mTargetTileMaterial.GetColor("_OutlineColorHidden").a;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Highlighting is skipped when there is no evaluation result or no active skill.
        /// Highlight, UpdateLineMesh and UpdateTargetTileVisualization read ActiveSkill.Skill
        /// without a null check.
        /// </summary>
        protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            return activityEvaluationResult == null || mActiveEntity.ActiveSkill.Skill == null;
        }

        /// <summary>
        /// Returns false and leaves an empty mesh when there is no valid, successful movement path.
        /// Otherwise it rebuilds the line and the destination visuals and returns true.
        /// </summary>
        public override bool Highlight(IRuntimeGrid grid, IntVector2D targetPosition, ActivityEvaluationResult activityEvaluationResult) {
            var result = activityEvaluationResult;
            var path = result?.SourceWorkspace.MovementPath;
            mMeshFilter.mesh.Clear();
            mLinePoints.Clear();
            mLinePointsWithDetection.Clear();
            // This query is lazy. It runs inside ClearSeenOrHeardOnPath against the field-of-view
            // list kept from the previous call, so the flags set by the previous validation are
            // reset before UpdateActiveFieldOfViews refreshes that list.
            var anySeenAgents = mActiveTeamFieldOfViews
                .SelectMany(fieldOfView => fieldOfView.VisibleAgents, (fieldOfView, entity) => new {fieldOfView, entity})
                .Where(a => (a.entity.HasComponent<DetectionComponent>() || a.entity.HasComponent<HearingComponent>()) && a.entity.HasComponent<IPositionComponent>() &&
                            mTeamInfoComponent.HasTeamRelationshipTo(mActiveEntity.Entity, a.entity, Relationship.EnemyRelationship))
                .Select(a => a.entity);
            ClearSeenOrHeardOnPath(anySeenAgents);
            // On this early return the destination marker and tile keep their previous state.
            if (path == null || path == PathResult.Invalid || !result.SkillWasSuccessful) {
                return false;
            }

            var pathInfo = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo;
            // Must run before the loop below, because each line point's detection flag is looked
            // up in mListOfPathIndicesWhereDetected, which this call fills.
            ValidateMovementPathForSeenOrHeard(grid, targetPosition, result, pathInfo.Enabled);
            var meshRenderer = mVisualizationObject.GetComponent<MeshRenderer>();
            // Path parameters may name a material resource to load. Without one, the renderer
            // keeps its current material.
            if (!string.IsNullOrEmpty(path.Parameters?.PathHighlighterMaterialResourcePath)) {
                meshRenderer.material = mResourceLoader.LoadResource<Material>(path.Parameters.PathHighlighterMaterialResourcePath);
            }
            mEntriesToProcess.Clear();
            mEntriesToProcess.AddRange(path.Entries);
            if (path.Entries.Length != 0) {
                var lastPathEntry = path.Entries[path.Count - 1];
                // When the flags ask for a line to the clicked cell and an untruncated path stops
                // short of it, a synthetic entry for that cell is appended, using the link from
                // the last path cell. Its index equals path.Count, which never appears in the
                // detected list, so its points are never flagged.
                if (pathInfo.DrawPathToRootPosition && !path.Truncated && targetPosition != lastPathEntry.Position) {
                    var lastCell = grid[targetPosition];
                    var link = grid[lastPathEntry.Position].Links.GetByCellId(lastCell.Id);
                    mEntriesToProcess.Add(new PathResultEntry(targetPosition, link, 0));
                }

                // Each cell adds points in this order: one on the boundary with the previous cell,
                // then its own center, then extra points toward the next cell when that crossing
                // changes height.
                for (var j = 0; j < mEntriesToProcess.Count; j++) {
                    var entry = mEntriesToProcess[j];
                    if (grid.IsPositionOnGrid(entry.Position)) {
                        var cellFirst = j == 0;
                        var cellLast = j == mEntriesToProcess.Count - 1;
                        var linkProcessed = false;
                        var position = grid[entry.Position].Position;
                        var pos3 = grid.MapToWorldCoordinates(position).ToVector3();
                        // pos3 is the cell center at the cell's height plus Y_OFFSET.
                        pos3 = new Vector3(pos3.x, grid[entry.Position].Height + Y_OFFSET, pos3.z);

                        if (j != 0 && j < mEntriesToProcess.Count) {

                            // The cell is entered over a drop or rise of at least JumpObstacleMin
                            // between its height and its link's height. CellStartPoint places a
                            // point just inside this cell at the cell's own height, so the tube
                            // steps at the boundary instead of sloping across the cell. For the
                            // last cell this point ends the line and the center is not added.
                            if (mEntriesToProcess[j].Link != null && (Mathf.Abs(grid[entry.Position].Height - mEntriesToProcess[j].Link.Height) >= grid.ObstacleThresholds.JumpObstacleMin)) {
                                CellStartPoint(grid, mEntriesToProcess, j, pos3, entry);
                                if(cellLast)
                                    linkProcessed = true;
                            }
                            else {
                                // Flat crossing: use the midpoint between the two centers, at the
                                // link height plus Y_OFFSET when a link exists, otherwise at the
                                // average of the two raised cell heights.
                                var previousPosition = mEntriesToProcess[j - 1].Position;
                                var previousPosition3 = grid.MapToWorldCoordinates(previousPosition).ToVector3();
                                previousPosition3 = new Vector3(previousPosition3.x, grid[previousPosition].Height + Y_OFFSET, previousPosition3.z);
                                previousPosition3 = (previousPosition3 + pos3) / 2f;
                                if (entry.Link != null)
                                    previousPosition3.y = entry.Link.Height + Y_OFFSET;
                                mLinePoints.Add(previousPosition3);
                                mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
                            }

                            // The last cell's center is added at the end of the loop body instead,
                            // unless the height-step branch already ended the line.
                            if (!cellLast) {
                                mLinePoints.Add(pos3);
                                mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
                            }
                        }

                        var needSpecialProcessing = false;
                        // The crossing to the next cell needs extra points when either this cell
                        // or the next differs from the next link's height by at least
                        // JumpObstacleMin.
                        if (j < mEntriesToProcess.Count - 1 && mEntriesToProcess[j + 1].Link != null) {
                            if (Mathf.Abs(grid[entry.Position].Height - mEntriesToProcess[j + 1].Link.Height) >= grid.ObstacleThresholds.JumpObstacleMin ||
                                Mathf.Abs(grid[mEntriesToProcess[j + 1].Position].Height - mEntriesToProcess[j + 1].Link.Height) >=
                                grid.ObstacleThresholds.JumpObstacleMin) {
                                needSpecialProcessing = true;
                            }
                        }

                        if (j < mEntriesToProcess.Count - 1 && needSpecialProcessing) {
                            var nextEntry = mEntriesToProcess[j + 1];
                            var nextCellPosition = nextEntry.Position;
                            // CellEndPoint always adds a point just inside this cell at its own
                            // height. Next comes either a three-point level bridge at link height
                            // (when CheckAlternativeRoute returns null and both cells differ from
                            // the link) or a single step point.
                            CellEndPoint(grid, mEntriesToProcess, nextCellPosition, pos3, j, entry);
                            if (nextEntry.Link != null && grid.CheckAlternativeRoute(nextEntry.Link.FromCell, nextEntry.Link) == null &&
                                (Mathf.Abs(grid[entry.Position].Height - nextEntry.Link.Height) >= grid.ObstacleThresholds.JumpObstacleMin &&
                                 Mathf.Abs(grid[nextEntry.Position].Height - nextEntry.Link.Height) >= grid.ObstacleThresholds.JumpObstacleMin))
                                GetOverLinkHeight(grid, mEntriesToProcess, j, nextCellPosition, pos3);
                            else
                                HeightIntermediatePoint(grid, mEntriesToProcess, nextCellPosition, pos3, entry, j);
                        }

                        // The first cell's center is never added. Instead, a point 0.5 * 0.9 =
                        // 0.45 units along the normalized direction to the next cell is inserted
                        // at the front, ahead of any end points this cell just added. Because the
                        // direction is normalized, a diagonal neighbor also gives 0.45 units.
                        if (cellFirst && mEntriesToProcess.Count > 1) {
                            var direction = mEntriesToProcess[j + 1].Position - mEntriesToProcess[j].Position;
                            var dir3 = direction.ToVector2D().ToVector3();
                            mLinePoints.Insert(0, pos3 + dir3.normalized * 0.5f * 0.9f);
                            mLinePointsWithDetection.Insert(0, mListOfPathIndicesWhereDetected.Contains(j));
                        }

                        // For a single-entry path mLinePoints is still empty here, so nothing is
                        // added and the mesh stays empty.
                        if (cellLast && mLinePoints.Count > 0 && !linkProcessed) {
                            mLinePoints.Add(pos3);
                            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
                        }
                    }
                }
            }

            UpdateLineMesh();

            UpdateTargetTileVisualization(grid, result);

            return true;
        }

        /// <summary>
        /// Any flagged line point switches both destination visuals to the threat color and starts
        /// the camera's vignette tween. This check ignores PathInfo.Enabled, but with that flag off
        /// only the last path entry is evaluated, so only the destination can trigger it.
        /// </summary>
        private void UpdateTargetTileVisualization(IRuntimeGrid grid, ActivityEvaluationResult result) {
            // If the main camera lacks this component, the null-conditional calls below skip the
            // vignette.
            var postProcessing = UnityEngine.Camera.main.GetComponent<IPostProcessingAccess>();
            if (mLinePointsWithDetection.Any(e => e)) {
                var color = mColorThreat;
                // Only the hue comes from the scheme color; each alpha is restored from the value
                // read out of the prefab material.
                color.a = mTargetTileVisibleAlpha;
                mTargetTileMaterial.SetColor("_OutlineColorVisible", color);
                color.a = mTargetPointVisibleAlpha;
                mTargetPointMaterial.SetColor("_OutlineColorVisible", color);
                
                color = mColorThreat;
                color.a = mTargetTileHiddenAlpha;
                mTargetTileMaterial.SetColor("_OutlineColorHidden", color);
                color.a = mTargetPointHiddenAlpha;
                mTargetPointMaterial.SetColor("_OutlineColorHidden", color);
                
                postProcessing?.SetVignetteColorTween(true);
            }
            else {
                var color = mColorNormal;
                color.a = mTargetTileVisibleAlpha;
                mTargetTileMaterial.SetColor("_OutlineColorVisible", color);
                color.a = mTargetPointVisibleAlpha;
                mTargetPointMaterial.SetColor("_OutlineColorVisible", color);
                
                color = mColorNormal;
                color.a = mTargetTileHiddenAlpha;
                mTargetTileMaterial.SetColor("_OutlineColorHidden", color);
                color.a = mTargetPointHiddenAlpha;
                mTargetPointMaterial.SetColor("_OutlineColorHidden", color);
                
                postProcessing?.SetVignetteColorTween(false);
            }
            var drawPathToRootPosition = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo.DrawPathToRootPosition;
            // The destination defaults to the original target. It falls back to the last path
            // entry when the path was truncated or the line is not drawn to the root position, so
            // the marker sits where the line ends.
            var targetPosition = result.OriginalTargetPosition; 
            var path = result?.SourceWorkspace.MovementPath;
            if (path != null && path.Entries.Length > 0)
            {
                if (path.Truncated || !drawPathToRootPosition)
                {
                    targetPosition = path.Entries[path.Entries.Length - 1].Position;
                }
            }
               
            var pos3 = grid.MapToWorldCoordinates(targetPosition).ToVector3();
            pos3 = new Vector3(pos3.x, grid[targetPosition].Height, pos3.z);
            // Casts downward from 100 units above the cell on the grid collider layer to find the
            // topmost walkable surface. Its normal tilts the tile to match slopes, and straight up
            // is used when nothing is hit.
            var groundHit = RENSAREN.UnityCommons.Visualization.Utilities.Physics.Instance.GetTopmostWalkableColliderHit(pos3 + new Vector3(0, 100, 0), Vector3.down, Layer.GridCollider);
            var normal = groundHit == null ? Vector3.up : groundHit.RaycastHit.normal;

            mTargetTileVisulization.transform.localRotation = Quaternion.FromToRotation(Vector3.up, normal);
            // The tile and the point share the same position, lifted by Y_OFFSET.
            mTargetTileVisulization.transform.position = pos3 + new Vector3(0, Y_OFFSET, 0);
            mTargetTileVisulization.gameObject.SetActive(true);
            
            mTargetPointGameObject.transform.position = pos3 + new Vector3(0, Y_OFFSET, 0);
            mTargetPointGameObject.SetActive(true);
        }

        /// <summary>
        /// Empties the mesh and line points, clears the seen and heard flags for every detecting or
        /// hearing agent in the last field-of-view list, and hides the destination visuals. Unlike
        /// the query in Highlight, this one has no enemy-relationship filter.
        /// </summary>
        public override void Clear() {
            mMeshFilter.mesh.Clear();
            mLinePoints.Clear();
            mLinePointsWithDetection.Clear();
            var previouslySeenAgents = mActiveTeamFieldOfViews
                .SelectMany(fieldOfView => fieldOfView.VisibleAgents, (fieldOfView, entity) => new {fieldOfView, entity})
                .Where(a => (a.entity.HasComponent<DetectionComponent>() || a.entity.HasComponent<HearingComponent>()) && a.entity.HasComponent<IPositionComponent>())
                .Select(a => a.entity);
            ClearSeenOrHeardOnPath(previouslySeenAgents);
            
            mTargetTileVisulization.SetActive(false);
            mTargetPointGameObject.SetActive(false);
        }

        /// <summary>
        /// Takes the midpoint of the boundary between the previous and current centers, sets it to
        /// the current cell's height, and pushes it horizontally into the current cell. Example
        /// with centers one unit apart: previous (0, 2.2, 0), current (1, 0.2, 0) gives direction
        /// (1, 0, 0) and midpoint (0.5, 0.2, 0); adding 0.15 gives (0.65, 0.2, 0), or (0.925, 0.2,
        /// 0) with the ladder offset.
        /// </summary>
        private void CellStartPoint(IRuntimeGrid grid, List<PathResultEntry> path, int j, Vector3 pos3, PathResultEntry entry) {
            var previousPosition = path[j - 1].Position;
            var previousPosition3 = grid.MapToWorldCoordinates(previousPosition).ToVector3();
            previousPosition3 = new Vector3(previousPosition3.x, grid[previousPosition].Height + Y_OFFSET, previousPosition3.z);
            var vecToNext = pos3 - previousPosition3;
            // Zeroing y before normalizing keeps the push horizontal even when the two cells
            // differ in height.
            vecToNext.y = 0;
            vecToNext.Normalize();
            previousPosition3 = (previousPosition3 + pos3) / 2f;
            previousPosition3.y = pos3.y;
            
            // The ladder offset applies only when the link is a ladder and the previous cell is
            // higher, that is, when climbing down into this cell.
            if (path[j].Link != null && path[j].Link.HeightConquerType == HeightConquerType.Ladder && grid[previousPosition].Height > grid[entry.Position].Height) {
                previousPosition3 += vecToNext * LADDER_OFFSET;
            }
            else {
                previousPosition3 += vecToNext * MARGIN_OFFSET;
            }

            mLinePoints.Add(previousPosition3);
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
        }
          
        /// <summary>
        /// Mirror of CellStartPoint for the next boundary. vecToNext points from the next center
        /// back toward the current one, so the boundary point is pulled into the current cell at
        /// the current cell's height.
        /// </summary>
        private void CellEndPoint(IRuntimeGrid grid, List<PathResultEntry> path, IntVector2D nextCellPosition, Vector3 pos3, int j, PathResultEntry entry) {
            var nextPosition3 = grid.MapToWorldCoordinates(nextCellPosition).ToVector3();
            nextPosition3 = new Vector3(nextPosition3.x, grid[nextCellPosition].Height + Y_OFFSET, nextPosition3.z);
            var vecToNext = pos3 - nextPosition3;
            vecToNext.y = 0;
            vecToNext.Normalize();
            nextPosition3 = (nextPosition3 + pos3) / 2f;
            nextPosition3.y = pos3.y;
        
            var nextEntry = path[j + 1];
            // The ladder offset applies here when the next cell is higher, that is, when climbing
            // up a ladder out of this cell.
            if (nextEntry.Link != null && nextEntry.Link.HeightConquerType == HeightConquerType.Ladder && grid[nextCellPosition].Height > grid[entry.Position].Height) {
                nextPosition3 += vecToNext * LADDER_OFFSET;
            }
            else {
                nextPosition3 += vecToNext * MARGIN_OFFSET;
            }
        
            mLinePoints.Add(nextPosition3);
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
        }
          
        /// <summary>
        /// Adds one boundary point at the higher cell's height plus Y_OFFSET, shifted toward the
        /// lower cell so the drop starts just past the ledge. Example with centers one unit apart,
        /// current height 2 and next height 0: the midpoint is at 0.5 along the step with y 2.2,
        /// then shifted toward the next cell to 0.65, or to 0.925 on a ladder.
        /// </summary>
        private void HeightIntermediatePoint(IRuntimeGrid grid, List<PathResultEntry> path, IntVector2D nextCellPosition, Vector3 pos3, PathResultEntry entry, int j) {
            Vector3 direction;
            var nextPosition3 = grid.MapToWorldCoordinates(nextCellPosition).ToVector3();
            nextPosition3 = new Vector3(nextPosition3.x, grid[nextCellPosition].Height + Y_OFFSET, nextPosition3.z);
            nextPosition3 = (nextPosition3 + pos3) / 2f;
            nextPosition3.y = pos3.y;
            if (grid[entry.Position].Height > grid[nextCellPosition].Height) {
                nextPosition3.y = grid[entry.Position].Height + Y_OFFSET;
                direction = nextPosition3 - pos3;
                direction.y = 0;
                direction.Normalize();
            }
            else {
                nextPosition3.y = grid[nextCellPosition].Height + Y_OFFSET;
                direction = pos3 - nextPosition3;
                direction.y = 0;
                direction.Normalize();
            }
        
            var nextEntry = path[j + 1];
            // Unlike CellStartPoint and CellEndPoint, the ladder choice here does not depend on
            // which cell is higher.
            if (nextEntry.Link != null && nextEntry.Link.HeightConquerType == HeightConquerType.Ladder) {
                nextPosition3 += direction * LADDER_OFFSET;
            }
            else {
                nextPosition3 += direction * MARGIN_OFFSET;
            }
        
            mLinePoints.Add(nextPosition3);
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
        }

        /// <summary>
        /// Adds three points at the next link's height plus Y_OFFSET: MARGIN_OFFSET before the
        /// boundary on the current side, the boundary midpoint, and MARGIN_OFFSET past it on the
        /// next side. Together they give a level stretch at link height across the crossing. The
        /// caller guarantees that nextEntry.Link is not null.
        /// </summary>
        private void GetOverLinkHeight(IRuntimeGrid grid, List<PathResultEntry> path, int j, IntVector2D nextCellPosition, Vector3 pos3) {
            var nextPosition3 = grid.MapToWorldCoordinates(nextCellPosition).ToVector3();
            nextPosition3 = new Vector3(nextPosition3.x, grid[nextCellPosition].Height + Y_OFFSET, nextPosition3.z);
            nextPosition3 = (nextPosition3 + pos3) / 2f;
#region Special 1
            var nextEntry = path[j + 1];
            nextPosition3.y = nextEntry.Link.Height + Y_OFFSET;

            var vecToNext = pos3 - nextPosition3;
            vecToNext.y = 0;
            vecToNext.Normalize();
            Vector3 marginPoint = nextPosition3 + vecToNext * MARGIN_OFFSET;
            marginPoint.y = nextEntry.Link.Height + Y_OFFSET;
            mLinePoints.Add(marginPoint);
            mLinePoints.Add(nextPosition3);
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));

            vecToNext = nextPosition3 - pos3;
            vecToNext.y = 0;
            vecToNext.Normalize();
            marginPoint = nextPosition3 + vecToNext * MARGIN_OFFSET;
            marginPoint.y = nextEntry.Link.Height + Y_OFFSET;
            mLinePoints.Add(marginPoint);
            mLinePointsWithDetection.Add(mListOfPathIndicesWhereDetected.Contains(j));
#endregion
        }

        /// <summary>
        /// Builds a tube with one ring of six vertices per line point and a band of quads between
        /// each pair of consecutive rings. Each vertex gets the color of its point's flag.
        /// </summary>
        private void UpdateLineMesh() {
            var pathInfoFlags = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo;
            var mesh = mMeshFilter.mesh;
            mesh.Clear();
            mVertices.Clear();
            mColors.Clear();
            mIndices.Clear();

            for (var i = 0; i < mLinePoints.Count; i++) {
                var center = mLinePoints[i];
                for (var j = 0; j < 6; j++) {
                    // The angles run 0, 60, …, 300 degrees. For example, j = 1 gives x = 0.05 *
                    // sin 60° ≈ 0.0433 and y = 0.05 * cos 60° = 0.025, in the ring's local plane
                    // before rotation.
                    var angle = j * ANGLE_STEPS;
                    var x = RADIUS * Mathf.Sin(angle);
                    var y = RADIUS * Mathf.Cos(angle);
                    
                    var vertex = new Vector3(x, y, 0);
                    Vector3 vectorForward;
                    // The outgoing direction is used; the last point has none, so it falls back to
                    // the incoming direction.
                    if (i < mLinePoints.Count - 1) {
                        vectorForward = (mLinePoints[i + 1] - mLinePoints[i]).normalized;
                    }
                    else {
                        vectorForward = (mLinePoints[i] - mLinePoints[i - 1]).normalized;
                    }

                    // Adding the incoming direction and normalizing gives the bisector of the
                    // bend, so rings at corners are tilted halfway and neighboring segments meet.
                    // At the last point both terms are the incoming direction.
                    if (i != 0) {
                        var dirPrevious = (mLinePoints[i - 1] - mLinePoints[i]).normalized * -1f;
                        vectorForward += 1f * dirPrevious;
                        vectorForward.Normalize();
                    }

                    // A zero direction (duplicate points or a full reversal) leaves the ring
                    // unrotated, because LookRotation needs a non-zero forward vector.
                    if (vectorForward != Vector3.zero) {
                        vertex = Quaternion.LookRotation(vectorForward, Vector3.up) * vertex;                            
                    }

                    vertex += center;
                    vertex.y = Mathf.Max(-9999.9f, vertex.y);
                    mVertices.Add(vertex);

                    // The threat color needs both the point's flag and PathInfo.Enabled.
                    if (mLinePointsWithDetection[i] && pathInfoFlags.Enabled) {
                        mColors.Add(mColorThreat);
                    }
                    else {
                        mColors.Add(mColorNormal);
                    }
                }
            }
                        
            var vertexIndex = 0;
            // Runs (Count − 1) * 6 times, once per vertex of every ring except the last. Each
            // vertex v adds two triangles reaching into the next ring. For v = 5: patternSet = 0
            // and nextVertex = 0, giving (5, 11, 6) and (5, 6, 0), which closes the ring's seam.
            for (var i = 0; i < (mLinePoints.Count - 1) * 12; i += 2) {
                var patternSet = vertexIndex / 6;

                mIndices.Add(vertexIndex);
                var nextVertex = (vertexIndex + 1) % 6;
                mIndices.Add(vertexIndex + 6);
                mIndices.Add(nextVertex + patternSet * 6 + 6);
                                
                mIndices.Add(vertexIndex);
                mIndices.Add(nextVertex + patternSet * 6 + 6);
                mIndices.Add(nextVertex + patternSet * 6);
                
                vertexIndex++;
            }

            // Vertices are set before indices, because Unity checks triangle indices against the
            // mesh's current vertex count.
            mesh.SetVertices(mVertices);
            mesh.SetIndices(mIndices.ToArray(), MeshTopology.Triangles, 0);
            mesh.SetColors(mColors);
        }

        /// <summary>
        /// True when the agent can both sense and react on the same channel: sight with a visual
        /// reaction, or hearing with a noise reaction.
        /// </summary>
        private bool CheckEntity(Entity entity) {
            var hasDetection = entity.HasComponent<DetectionComponent>();
            var hasHearing = entity.HasComponent<HearingComponent>();
            var hasVisualReaction = entity.HasComponent<VisualReactionComponent>();
            var hasNoiseReaction = entity.HasComponent<NoiseReactionComponent>();
            return (hasDetection && hasVisualReaction) || (hasHearing && hasNoiseReaction);
        }
        
        /// <summary>
        /// Per-hostile cache for the path loop. SourceHeight holds the hostile's own height from
        /// its sight parameters and TargetHeight holds the active entity's root height; these are
        /// the two ends of each line-of-sight test.
        /// </summary>
        private class EntityAndHeight {
            public readonly Entity Entity;
            public readonly EntityHeight SourceHeight;
            public readonly EntityHeight TargetHeight;
            public readonly bool HasDetectionComponent;
            public readonly bool HasHearingComponent;
            public readonly EntitySightParameters EntitySightParameters;

            public EntityAndHeight(Entity entity, EntityHeight sourceHeight, EntityHeight targetHeight, bool hasDetectionComponent, bool hasHearingComponent,
                EntitySightParameters entitySightParameters) {
                Entity = entity;
                SourceHeight = sourceHeight;
                TargetHeight = targetHeight;
                HasDetectionComponent = hasDetectionComponent;
                HasHearingComponent = hasHearingComponent;
                EntitySightParameters = entitySightParameters;
            }
        }

        /// <summary>
        /// Fills mListOfPathIndicesWhereDetected for the current path and sets the seen and heard
        /// flags on hostile view models. It returns early, leaving the previous list, when the path
        /// is missing, empty or unsuccessful.
        /// </summary>
        public void ValidateMovementPathForSeenOrHeard(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult, bool pathInfoEnabled) {
            var path = activityEvaluationResult?.SourceWorkspace.MovementPath;
            if (path == null || path.IsEmpty() || !activityEvaluationResult.SkillWasSuccessful) {
                return;
            }
            // Refreshes the team field-of-view list before hostiles are collected. The next
            // Highlight and Clear also read this list.
            UpdateActiveFieldOfViews();
            
            var lineOfSightEvaluator = mGameworldInstance.LineOfSightEvaluator;
            var sourceHeight = EntityHeight.FromEntityRoot(mActiveEntity.Entity);
            mHostileEntities.Clear();
            foreach (var currentTeamFov in mActiveTeamFieldOfViews) {
                foreach (var entity in currentTeamFov.VisibleAgents) {
                    if (mHostileEntities.ContainsKey(entity)) {
                        continue;
                    }

                    if (!CheckEntity(entity)) {
                        continue;
                    }

                    if (!entity.HasComponent<IPositionComponent>()) {
                        continue;
                    }

                    if(!mTeamInfoComponent.HasTeamRelationshipTo(mActiveEntity.Entity, entity, Relationship.EnemyRelationship)) {
                        continue;
                    }
                    
                    var sightParameters = lineOfSightEvaluator.GetParameters(entity);
                    mHostileEntities[entity] = new EntityAndHeight(entity, sightParameters.EntityHeight, sourceHeight, 
                        entity.HasComponent<DetectionComponent>(), entity.HasComponent<HearingComponent>(), sightParameters);
                }
            }

            // Resets the flags of the current hostiles before the flags below are set again.
            ClearSeenOrHeardOnPath(mHostileEntities.Keys);

            mListOfPathIndicesWhereDetected.Clear();
            // If the active entity has a concealment component and is not in stealth mode, the
            // detected list stays empty and the whole path is drawn in normal colors. Entities
            // without the component are still evaluated.
            if (mActiveEntity.Entity.TryGetComponent<ConcealmentComponent>(out var concealmentComponent) && !concealmentComponent.IsInStealthMode) {
                return;
            }

            var seenEntities = new HashSet<Entity>();
            var heardEntities = new HashSet<Entity>();

            var concealmentSystem = mGameworldInstance.ConcealmentSystem;
            var noiseSystem = mGameworldInstance.NoiseSystem;
            // Both radii are 0 when the path parameters name no activity.
            var walkForwardNoiseRadius = GetSprintNoiseRadius(path.Parameters.NoiseActivity, mActiveEntity.Entity);
            var walkForwardJumpDownNoiseRadius = GetJumpDownNoiseRadius(path.Parameters.JumpDownActivity);
            var currentEntityHeight = Physique.GetEntityHeightAtRoot(activityEvaluationResult.Source);
            for (var i = 0; i < path.Entries.Length; i++) {
                var entry = path.Entries[i];
                var triggersVisual = false;
                var triggersHearing = false;
                var triggersFieldOfView = false;
                
                // With PathInfo disabled only the final entry is tested, so only the destination
                // can be flagged.
                if (pathInfoEnabled || i == path.Entries.Length - 1) {
                    foreach (var hostile in mHostileEntities.Values) {
                        if (hostile.HasDetectionComponent) {
                            // Line of sight runs from the hostile's grid position at its height to
                            // the entry at the active entity's root height. It uses side stepping
                            // and is bounded by the hostile's view direction, far range and view
                            // angle.
                            var targetEntity = new LosEntity(hostile.Entity.GetAgentGridPosition(), hostile.SourceHeight);
                            var target = new LosEntity(entry.Position, hostile.TargetHeight);
                            var los = lineOfSightEvaluator.EvaluateWithSideStepping(targetEntity, target, hostile.EntitySightParameters.ViewDirection,
                                hostile.EntitySightParameters.ViewRangeFar, hostile.EntitySightParameters.ViewAngle);
                            if (los.IsSatisfied) {
                                IRuntimeGridLink nextLink = null;
                                if (i < path.Entries.Length - 1) {
                                    nextLink = path.Entries[i + 1].Link;
                                }

                                // A visible entry counts only if it is not hidden: the active
                                // entity is not concealed there from this hostile, or the path
                                // cannot use concealment, or concealment is lost while crossing
                                // the height change between this entry's link and the next. The
                                // line of sight must also fall within the hostile's active
                                // detection angle.
                                if ((!concealmentSystem.IsConcealedAtPosition(mActiveEntity.Entity, entry.Position, hostile.Entity) || !path.Parameters.CanBeConcealed) || 
                                    concealmentSystem.IsConcealmentAbilityLostWhileHeightTraversal(grid, grid[entry.Position], entry.Link, nextLink)) {
                                    if (mGameworldInstance.DetectionSystem.IsInActiveDetectionAngle(hostile.Entity, los)) {
                                        triggersVisual = true;
                                        if (!seenEntities.Contains(hostile.Entity)) {
                                            seenEntities.Add(hostile.Entity);
                                        }
                                    }
                                }
                            }
                        }
                        
                        // Hearing is skipped for the first entry and for hostiles without a
                        // hearing component or without any noise reaction.
                        if (i > 0 && hostile.HasHearingComponent && HasLocalNoiseReaction(hostile.Entity)) {
                            // Position properties come from the link's cell when the entry has a
                            // link, otherwise from the grid cell.
                            var properties = PathEvaluator.EvaluatePositionProperties(entry.Link != null ? entry.Link.Cell : grid[entry.Position],
                                entry.Link, currentEntityHeight);

                            // The jump-down radius is tried when the entry triggers a jump-down.
                            // If that check fails or does not apply, the walking radius is tried.
                            if (PathEvaluator.ShouldTriggerJumpDown(path, entry, properties) &&
                                noiseSystem.DoesEntityHear(hostile.Entity, entry.Position, NoiseType.Local, walkForwardJumpDownNoiseRadius)) {
                                triggersHearing = true;
                                heardEntities.Add(hostile.Entity);
                            }
                            else if (noiseSystem.DoesEntityHear(hostile.Entity, entry.Position, NoiseType.Local, walkForwardNoiseRadius)) {
                                triggersHearing = true;
                                heardEntities.Add(hostile.Entity);
                            }
                        }

                        // A flank hit flags the entry but adds the hostile to neither set, so its
                        // view model gets no seen or heard flag.
                        if (mGameworldInstance.DetectionSystem.IsLeftOrRightOfPosition(hostile.Entity, entry.Position)) {
                            triggersFieldOfView = true;
                        }
                    }
                }

                // The entry index is recorded once, however many hostiles trigger on it.
                if (triggersVisual || triggersHearing || triggersFieldOfView) {
                    mListOfPathIndicesWhereDetected.Add(i);
                }
            }

            // Only hostiles with a registered visual entity get their view model flags set.
            foreach (var entity in seenEntities) {
                if (mVisualEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateSeesEntityOnPath(true);
                }
            }

            foreach (var entity in heardEntities) {
                if (mVisualEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateHearsEntityOnPath(true);
                }
            }
        }

        /// <summary>
        /// Returns 0 for activity id 0 or when the activity has no SprintNoiseCalculation.
        /// Otherwise it evaluates the radius with parameters whose source is the given entity.
        /// </summary>
        private int GetSprintNoiseRadius(int noiseActivity, Entity entity) {
            if (noiseActivity != 0) {
                var calculation = mGameworldInstance.StaticData.Globals.Activities[(ulong)noiseActivity].Calculation.RetrieveFirst<SprintNoiseCalculation>();
                if (calculation != null) {
                    var calcParameters = new ActivityParametersBuilder().WithSource(entity).Build();
                    return calculation.Radius.Evaluate(calcParameters);
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Unlike the sprint radius, this one is a fixed value read from the calculation and not
        /// evaluated per entity.
        /// </summary>
        private int GetJumpDownNoiseRadius(int noiseActivity) {
            if (noiseActivity != 0) {
                var calculation = mGameworldInstance.StaticData.Globals.Activities[(ulong)noiseActivity].Calculation.RetrieveFirst<LocalNoiseCalculation>();
                if (calculation != null) {
                    return calculation.Radius;
                }
            }

            return 0;
        }

        /// <summary>
        /// True when the entity has a noise reaction component with at least one non-empty reaction
        /// entry.
        /// </summary>
        private bool HasLocalNoiseReaction(Entity entity) {
            if (entity.TryGetComponent<NoiseReactionComponent>(out var noiseReactionComponent)) {
                // Reactions are keyed by noise id, not by noise type, so any reaction counts.
                var first = noiseReactionComponent.Reactions.Values.FirstOrDefault(p => p.Count > 0);
                return first != null;
            }

            return false;
        }

        /// <summary>
        /// Resets both flags on each entity that has a registered visual entity; all others are
        /// skipped.
        /// </summary>
        private void ClearSeenOrHeardOnPath(IEnumerable<Entity> entities) {
            foreach (var entity in entities) {
                if (mVisualEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateSeesEntityOnPath(false);
                    visualEntity.CharacterViewModel.UpdateHearsEntityOnPath(false);
                }
            }
        }
        
        /// <summary>
        /// Collects the field-of-view components of all team members of the active entity. Without
        /// a TeamComponent the list stays empty, which leaves no hostiles and no detected entries.
        /// </summary>
        private void UpdateActiveFieldOfViews() {
            mActiveTeamFieldOfViews.Clear();
            if (!mActiveEntity.Entity.TryGetComponent<TeamComponent>(out var teamComponent)) {
                return;
            }
            
            foreach (var entity in teamComponent.Team.Members) {
                if (entity.TryGetComponent<FieldOfViewComponent>(out var fieldOfView)) {
                    mActiveTeamFieldOfViews.Add(fieldOfView);
                }
            }
        }
        #endregion
    }
}
