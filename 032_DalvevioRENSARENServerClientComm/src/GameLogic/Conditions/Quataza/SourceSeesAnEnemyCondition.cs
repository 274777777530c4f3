/*
 * Source condition that passes when the source's DetectionComponent lists a visible nearby agent
 * that the environment entity's TeamInfoComponent reports as an enemy of the source.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class SourceSeesAnEnemyCondition : ASourceCondition
    {
        [UsedImplicitly]
        public SourceSeesAnEnemyCondition() { }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            DetectionComponent detectionComponent = context.Source.GetComponent<DetectionComponent>();
            // No detection component, or no visible agents, fails early, before the team info
            // lookup.
            if (detectionComponent == null || !detectionComponent.VisibleAgentsNear.Any())
            {
                return false;
            }

            TeamInfoComponent teamInfoComponent = context.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            // The search stops at the first enemy; a null from FirstOrDefault means no visible
            // agent was hostile.
            return detectionComponent.VisibleAgentsNear.FirstOrDefault((Entity a) => teamInfoComponent.AreEnemies(a, context.Source)) != null;
        }
    }
}
