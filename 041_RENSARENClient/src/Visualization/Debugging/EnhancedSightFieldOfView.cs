/*
 * Decides whether a source entity sees a target by combining the source's own detection data, its
 * team members' field-of-view data and a line-of-sight check from the gameworld's evaluator. A hit
 * in the detection set returns at once. Otherwise shared team vision only decides whether the
 * line-of-sight check runs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
namespace RENSAREN.Client.Visualization.Debugging
{
    public class EnhancedSightFieldOfView : IEnhancedSight
    {
        IGameworldInstance mGameworldInstance;
        public EnhancedSightFieldOfView(IGameworldInstance gameworld)
        {
            mGameworldInstance = gameworld;
        }

        public ILineOfSightResult GetResult(Entity source, Entity target)
        {
            var lineOfSight = mGameworldInstance.LineOfSightEvaluator;

            if (source.TryGetComponent(out DetectionComponent detectionComponent))
            {
                if (detectionComponent.TheoreticallyVisibleEntities.Contains(target))
                    return LineOfSightResult.Valid;
            }

            // Without a team there is no shared vision to consult, so the result is Invalid even
            // if line of sight might exist.
            if (!source.TryGetComponent(out TeamComponent sourceTeamComponent))
            {
                return LineOfSightResult.Invalid;
            }

            ILineOfSightResult lineOfSightResult = LineOfSightResult.Invalid;
            // The check always runs from the source to the target with unlimited range, never from
            // the team member. The loop stops at the first satisfied result; otherwise it returns
            // the last unsatisfied one, or Invalid if no member sees the target.
            foreach (var teamMember in sourceTeamComponent.Team.Members)
            {
                if (teamMember.TryGetComponent(out FieldOfViewComponent fieldOfViewComponent) && fieldOfViewComponent.VisibleAgents.Contains(target))
                {
                    lineOfSightResult = lineOfSight.EntitySeesEntityWithSideSteppingDetailedAndViewRange(source, target, int.MaxValue);
                    if (lineOfSightResult.IsSatisfied)
                        break;
                }
            }
            return lineOfSightResult;
        }

        public bool IsInNearSight(DetectionComponent detectionComponent, Entity other)
        {
            // A null detection component counts as not near.
            return detectionComponent != null ? detectionComponent.VisibleAgentsNear.Contains(other) : false;
        }
    }
}
