/*
 * Base for target providers that aim an activity at the team's closest point of interest, with
 * subclasses deciding how that point is found. VerifyTarget does the work once per assessment
 * context: it asks the subclass for a point matching FilterType, resolves a standing cell for it,
 * and caches both the verdict under "TargetPositionValid" and the cell under
 * "SingleTargetPosition". GetTargetPosition and GetTargetPositions only read that cached cell, so
 * they must follow a VerifyTarget that returned true for the same assessment and context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public abstract class AClosestPointOfInterestActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {

        /// <summary>
        /// Narrows which points of interest the subclass may return; it is converted with
        /// ToPredicate each time verification actually runs.
        /// </summary>
        public PointOfInterestType FilterType { get; set; } = PointOfInterestType.ALL;
        /// <summary>
        /// When true, a point whose own cell is blocked is replaced by a free neighbouring cell;
        /// when false, the point's own cell is used even if it is blocked.
        /// </summary>
        public bool FallbackToFirstFreeAdjacentPosition { get; set; } = true;

        protected abstract PointOfInterest GetClosestPointOfInterest(IAITeam aiTeam, IAIAgent agent,
            Func<PointOfInterest, bool> predicate = null);


        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            // CreateOrGet runs this factory only if no verdict is cached yet, so later checks in
            // the same context reuse the first answer and the stored position.
            return context[activityAssessment].CreateOrGet("TargetPositionValid", () =>
            {
                IAITeam team = context.AIAgent.AITeam;
                // Without a team there is nothing to pass to GetClosestPointOfInterest, so the
                // target is rejected.
                if (team == null)
                {
                    return false;
                }

                PointOfInterest closestPointOfInterest = GetClosestPointOfInterest(team, context.AIAgent, FilterType.ToPredicate());
                if (closestPointOfInterest != null)
                {
                    IntVector2D targetPosition;
                    if (!this.EvaluatePosition(context, closestPointOfInterest, context.AIAgent.Entity, out targetPosition))
                    {
                        return false;
                    }

                    context[activityAssessment].CreateNotNull("SingleTargetPosition", targetPosition);

                    return true;
                }

                return false;
            });
        }


        private bool EvaluatePosition(IActivityAssessmentContext context, PointOfInterest closestPointOfInterest,
            Entity agent, out IntVector2D targetPosition)
        {
            // Starts from the point's own cell, which remains the result when fallback is off or
            // the cell is free.
            targetPosition = closestPointOfInterest.Position;
            if (FallbackToFirstFreeAdjacentPosition)
            {
                IRuntimeGrid runtimeGrid = context.Gameworld.RuntimeGrid;
                ILineOfSightEvaluator lineOfSightEvaluator = context.Gameworld.LineOfSightEvaluator;

                if (runtimeGrid[closestPointOfInterest.Position].IsBlocked)
                {
                    IntVector2D freeAdjacentPosition =
                        this.GetClosestFreeAdjacentPosition(closestPointOfInterest, runtimeGrid, agent, lineOfSightEvaluator);
                    // If no neighbour qualifies, the point is rejected; targetPosition still holds
                    // the point's own cell, but the caller discards it.
                    if (freeAdjacentPosition == IntVector2D.InvalidVector)
                    {
                        return false;
                    }

                    targetPosition = freeAdjacentPosition;
                }
            }

            return true;
        }


        /// <summary>
        /// Candidates are neighbours that lie on the grid and are not blocked, sorted by distance
        /// from the agent's current grid position; OrderBy is stable, so equal distances keep the
        /// order CreateAdjacentPositions produced. Example: with the point at (5,5) blocked and the
        /// agent at (2,5), a free (4,5) sorts first and is returned if its sight check passes,
        /// otherwise the next nearest cell is tried.
        /// </summary>
        private IntVector2D GetClosestFreeAdjacentPosition(PointOfInterest closestPointOfInterest, IRuntimeGrid grid, Entity agent,
            ILineOfSightEvaluator lineOfSight)
        {
            // NOTE: Find the first free adjacent position to the POI from which the agent has a line of sight.
            foreach (IntVector2D freeAdjacentPosition in closestPointOfInterest.Position.CreateAdjacentPositions()
                                                                                     .Where(p => grid.IsPositionOnGrid(p) && !grid[p].IsBlocked)
                                                                                     .ToArray()
                                                                                     .OrderBy(p => agent.GetAgentGridPosition().DistanceTo(p)))
            {
                // The sight check looks from the candidate cell, at the agent's height measured
                // from its root, toward the point's cell at zero height.
                LosEntity losEntity = new LosEntity(freeAdjacentPosition, EntityHeight.FromEntityRoot(agent));
                LosEntity pointOfInterestEntity = new LosEntity(closestPointOfInterest.Position, EntityHeight.Zero);

                ILineOfSightResult losResult = lineOfSight.Evaluate(losEntity, pointOfInterestEntity,
                    freeAdjacentPosition.Towards(closestPointOfInterest.Position), int.MaxValue, 0);
                if (losResult.IsSatisfied)
                {
                    return freeAdjacentPosition;
                }
            }

            return IntVector2D.InvalidVector;
        }


        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context,
            AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context[activityAssessment].Get<IntVector2D>("SingleTargetPosition");
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context,
            AIAgentActivity activity, Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = new List<IntVector2D>();
            targetPositions.Add(this.GetTargetPosition(activityAssessment, context, activity, target, position));
            return targetPositions;
        }
    }
}
