/*
 * Decides whether a chosen action on the map is allowed: moving, spawning or targeting a skill.
 * Movement runs tile rules in order and reports the message of the first rule that fails. Spawning
 * combines reachability from the start positions with an alternative spawn area. Skills are
 * checked by dry-running them and reading whether the simulated run succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class ActionVerificator : IActionVerificator
    {
        private readonly IMapRepresentation                                     mMapRepresentation;
        private readonly ITilebasedActionVerificationRule                       mReachabilityRule;
        private readonly List<ITilebasedActionVerificationRule>                 mMovementVerificationRules;


        /// <summary>
        /// Default setup: walkability is checked before reachability, and the reachability rule
        /// instance also serves as the spawn rule.
        /// </summary>
        public static IActionVerificator Create(IMapRepresentation mapRepresentation)
        {
            return new ActionVerificator(mapRepresentation,
                TargetTileReachableVerificationRule.Instance,
                new List<ITilebasedActionVerificationRule>
                {
                    TargetTileWalkableVerificationRule.Instance,
                    TargetTileReachableVerificationRule.Instance
                });
        }

        /// <summary>
        /// The rule list is kept by reference, and its order decides which failure message gets
        /// reported.
        /// </summary>
        public ActionVerificator(IMapRepresentation mapRepresentation, ITilebasedActionVerificationRule reachabilityRule, List<ITilebasedActionVerificationRule> tilebasedActionVerificationRules)
        {
            mMapRepresentation              = mapRepresentation;
            mReachabilityRule               = reachabilityRule;
            mMovementVerificationRules      = tilebasedActionVerificationRules;
        }

        public ActionVerificationResult VerifyMovement(IVisualEntity visualEntity, IntVector2D targetPosition)
        {
            // Rules work on cells, so the agent's world position is converted first.
            IntVector2D   agentCellPosition   = mMapRepresentation.GetCellCoordinates(visualEntity.WorldPosition);

            // Stops at the first failing rule; with an empty rule list this yields null and the
            // move counts as valid.
            ITilebasedActionVerificationRule failedRule = mMovementVerificationRules.FirstOrDefaultAotCompatible(r => 
                !r.Verify(mMapRepresentation, agentCellPosition, visualEntity.MovementRange, targetPosition));
            // On failure Value keeps its default and only Reason is set.
            return failedRule == null
                ? new ActionVerificationResult {Value = true}
                : new ActionVerificationResult { Reason = failedRule.Message };
        }

        public ActionVerificationResult VerifySpawn(SpawnPositionRange spawnPositionRange, IntVector2D targetPosition)
        {
            // Materialized because the positions are enumerated several times below.
            List<IntVector2D>   positions = spawnPositionRange.StartPositions.ToList();

            // True if the target can be reached within the movement range from any start position.
            bool containsValidInitialTile = positions.Any(p => mReachabilityRule.Verify(mMapRepresentation, p, spawnPositionRange.MovementRange, targetPosition));
            var reachableTilearea 
                = ReachableCellsResolver.Resolve(mMapRepresentation, positions, spawnPositionRange.MovementRange, spawnPositionRange.AlternativeSpawnArea);
            // Targets outside the reachable area's bounding box are rejected without a reason.
            if (!reachableTilearea.BoundingBox.Contains(targetPosition))
                return new ActionVerificationResult { Value = false };

            // Applies only when there are no start positions; the target must then be a walkable
            // cell of the alternative spawn area.
            bool clickedOnSpawnareaWithoutInitialTiles = !positions.Any()
                                                       && mMapRepresentation.GetWalkableCellsWithinArea(spawnPositionRange.AlternativeSpawnArea)
                                                                            .ContainsAotCompatible(targetPosition);

            // Example: no start positions and a walkable target in the alternative area, inside
            // the bounding box, gives true.
            return new ActionVerificationResult { Value = containsValidInitialTile || clickedOnSpawnareaWithoutInitialTiles };
        }

        public ActionVerificationResult VerifyAreaOfEffectSkill(IVisualEntity visualEntity, IVisualEntity target, IntVector2D anchor, RuntimeSkillData skillData)
        {
            // Resolves the target entity to its cell and uses the position overload.
            return VerifyAreaOfEffectSkill(visualEntity, mMapRepresentation.GetCellCoordinates(target.WorldPosition), anchor, skillData);
        }


        public ActionVerificationResult VerifyAreaOfEffectSkill(IVisualEntity visualEntity, IntVector2D position, IntVector2D anchor, RuntimeSkillData skillData)
        {
            // Simulates the skill at the anchor; the clicked cell must lie in the simulated area
            // of effect or be the anchor itself.
            var result = skillData.Dryrun(visualEntity.ID, anchor);
            return new ActionVerificationResult
                       {
                           Value = ValidCellClicked(position, anchor, result) && result.Feedback.WasRunSuccessfully
                       };
        }

        public ActionVerificationResult VerifyStandardSkill(IVisualEntity visualEntity, IVisualEntity target, RuntimeSkillData skillData)
        {
            // The entity overload rejects skills that target tiles; the position overload below
            // does the reverse.
            if (skillData.TargetsTile)
                return new ActionVerificationResult { Value = false };
            return new ActionVerificationResult
                       {
                           Value = skillData.Dryrun(visualEntity.ID, target.ID, new CalculationCache()).Feedback.WasRunSuccessfully
                       };
        }

        public ActionVerificationResult VerifyStandardSkill(IVisualEntity visualEntity, IntVector2D position, RuntimeSkillData skillData)
        {
            if (!skillData.TargetsTile)
                return new ActionVerificationResult { Value = false };
            return new ActionVerificationResult
                       {
                           Value = skillData.Dryrun(visualEntity.ID, position).Feedback.WasRunSuccessfully
                       };
        }

        #region Helper methods

        /// <summary>
        /// Reads the area of effect out of a dry-run result; clicking the anchor always counts,
        /// even if the anchor lies outside that area.
        /// </summary>
        private static bool ValidCellClicked(IntVector2D position, IntVector2D anchor, RENSAREN.ServerClientCommons.Interfaces.Gameworld.ActivityResult result)
        {
            return new ActivityResultReader(result).ExtractAreaOfEffect().ContainsAotCompatible(position) || position == anchor;
        }

        #endregion
    }
}
