/*
 * Entity condition that passes unless the target and the source are the same entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class TargetNotSourceCondition : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            return entityCalculationParameters.Target != entityCalculationParameters.Source;
        }
    }
}
