/*
 * Picks cells inside the area of interest of the squad's current command as targets, nearest to
 * the agent first, and skips cells that are blocked on the runtime grid. It asks the context for a
 * path to the area's center of gravity and keeps that path in instance fields. The path is reused
 * while neither the center nor the agent's cell changes. Path entries that carry a Link mark cells
 * left out of the candidates. If no other cell remains, the last such cell becomes the only
 * candidate.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class ClosestPointInTargetAoIActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {
        /// <summary>
        /// Path cache shared by all calls on this instance. InvalidVector in either position field
        /// forces a new path on the first call.
        /// </summary>
        private List<PathResultEntry> mPreviousPath = new List<PathResultEntry>();
        private IntVector2D mPreviousTargetPosition = IntVector2D.InvalidVector;
        private IntVector2D mPreviousSourcePosition = IntVector2D.InvalidVector;

        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // Checks only that an area exists. GetTargetPositions reads members of aoi without its
            // own null check.
            return context.AIAgent.AISquad.CurrentCommand.AreaOfInterest != null;
        }

        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            var result = GetTargetPositions(activityAssessment, context, activity, target, position);
            // Falls back to the position argument when no cell qualifies and there is no linked
            // path entry to fall back on.
            if (result.Count == 0)
                return position;
            else
                return result.First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            var aoi = context.AIAgent.AISquad.CurrentCommand.AreaOfInterest;
            var runtimeGrid = context.Gameworld.RuntimeGrid;
            List<IntVector2D> result;

            List<PathResultEntry> path;
            // Reuses the stored path only when it was computed for the same center of gravity from
            // the agent's current grid cell. Otherwise it requests a new path and records both
            // ends.
            if (this.mPreviousSourcePosition != IntVector2D.InvalidVector && this.mPreviousTargetPosition != IntVector2D.InvalidVector && this.mPreviousTargetPosition == aoi.CenterOfGravity && this.mPreviousSourcePosition == context.AIAgent.Entity.GetAgentGridPosition())
            {
                path = this.mPreviousPath;
            }
            else
            {
                path = context.GetPath(aoi.CenterOfGravity, false);
                mPreviousPath = path;
                mPreviousTargetPosition = aoi.CenterOfGravity;
                mPreviousSourcePosition = context.AIAgent.Entity.GetAgentGridPosition();
            }

            // Positions of path entries that carry a Link. When the path is non-empty, area
            // cells on this list are not candidates.
            var blockList = new List<IntVector2D>();
            if (!path.IsEmpty())
            {
                foreach (var p in path)
                    if (p.Link != null)
                        blockList.Add(p.Position);

                result = context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositions", () =>
                {
                    return aoi.Area
                        .Where(p => !runtimeGrid[p].IsBlocked && !blockList.Contains(p))
                        .OrderBy(p => context.AIAgent.GridPosition.DistanceTo(p))
                        .ToList();
                });
            }
            else
            {
                // With an empty path no links are collected, so only blocked cells are excluded
                // and the link fallback below cannot run.
                result = context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositions", () =>
                {
                    return aoi.Area
                        .Where(p => !runtimeGrid[p].IsBlocked)
                        .OrderBy(p => context.AIAgent.GridPosition.DistanceTo(p))
                        .ToList();
                });
            }

            // Example: links at (5,5) and then (6,5) along the path, and every area cell is
            // blocked or linked. The result becomes just (6,5), the last linked entry.
            if (result.Count == 0 && blockList.Count != 0)
            { 
                result.Add(blockList.Last());
            }

            return result;
        }
    }
}
