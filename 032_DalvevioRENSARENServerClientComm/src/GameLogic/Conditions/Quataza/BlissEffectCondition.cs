/*
 * Entity condition that passes exactly when the target workspace in the entity calculation
 * parameters has its BlissEffect flag set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class BlissEffectCondition : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            return entityCalculationParameters.TargetWorkspace.BlissEffect;
        }
    }
}
