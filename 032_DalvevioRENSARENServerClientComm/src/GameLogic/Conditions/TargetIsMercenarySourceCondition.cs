/*
 * Source-condition form of the player-agent check: it passes when the entity chosen for target
 * selection carries an IsPlayerAgentComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsMercenarySourceCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.EntityForTargetSelection.HasComponent<IsPlayerAgentComponent>();
        }
    }
}
