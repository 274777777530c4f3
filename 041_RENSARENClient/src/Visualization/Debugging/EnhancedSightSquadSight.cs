/*
 * Squad-sight checks for line-of-sight debugging. A target counts when any member of the source's
 * team detects it nearby, and then the source's own line of sight to it is evaluated with no view
 * range limit. IsInNearSight separates an entity's own near detections from those it has only
 * through squad sight.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Visualization.Debugging
{
    /// <summary>
    /// Is used for debugging
    /// </summary>
    public class EnhancedSightSquadSight : IEnhancedSight
    {
        private readonly IGameworldInstance mGameWorld;

        public EnhancedSightSquadSight(IGameworldInstance instance)
        {
            mGameWorld = instance;
        }

        public ILineOfSightResult GetResult(Entity source, Entity target)
        {
            TeamComponent teamComponent;
            // An entity without a team component gets the invalid result rather than an exception.
            if (!source.TryGetComponent(out teamComponent))
            {
                return LineOfSightResult.Invalid;
            }

            ILineOfSightResult result = LineOfSightResult.Invalid;
            // The first member whose near detections contain the target decides, and later members
            // are not checked. With no such member the result stays Invalid.
            foreach (var teamMember in teamComponent.Team.Members)
            {
                DetectionComponent detectionComponent;

                if (teamMember.TryGetComponent(out detectionComponent) &&
                    detectionComponent.VisibleAgentsNear.Contains(target))
                {
                    // int.MaxValue as the view range removes the distance limit, so only the
                    // geometry decides.
                    result = mGameWorld.LineOfSightEvaluator.EntitySeesEntityWithSideSteppingDetailedAndViewRange(source, target, int.MaxValue);
                    break;
                }
            }
            return result;
        }

        public bool IsInNearSight(DetectionComponent detectionComponent, Entity other)
        {
            // Near-visible agents minus squad-sight agents. Near {A, B} with squad sight {B}
            // leaves {A}, so B is not in near sight.
            return detectionComponent.
                VisibleAgentsNear.
                Except(detectionComponent.VisibleSquadSightAgents).
                ToList().
                Contains(other);
        }
    }
}
