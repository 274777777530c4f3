/*
 * Entity condition that passes when the context's target carries an IsPlayerAgentComponent; no
 * other property of the target is checked.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsMercenaryCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.Target.HasComponent<IsPlayerAgentComponent>();
        }
    }
}
