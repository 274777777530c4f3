/*
 * Randomly decides whether the target falls: it passes when a random double from the parameters'
 * generator is below the target's FallChance status value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class FallDownTargetCondition : AnEntityCondition
    {
        public FallDownTargetCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            var fallDownChanceMod = context.Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.FallChance);
            // For example, with a FallChance of 0.25 a draw of 0.1 passes and a draw of 0.3 fails.
            if (context.RandomNumberGenerator.GetRandomDouble() < fallDownChanceMod)
            {
                return true;
            }

            return false;
        }
    }
}
