/*
 * Passes when the target entity is a dead agent, as reported by its IsAgentDead check.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetDeadCondition : AnEntityCondition
    {
        public TargetDeadCondition()
        {
        }

        public override bool IsFulfilledBy(Gameworld.EntityCalculationParameters context)
        {
            return context.Target.IsAgentDead();
        }
    }
}
