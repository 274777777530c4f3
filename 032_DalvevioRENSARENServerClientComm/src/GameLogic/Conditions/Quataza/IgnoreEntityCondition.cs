/*
 * Entity condition whose check rejects every entity, whatever parameters it is given.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class IgnoreEntityCondition : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public IgnoreEntityCondition()
        {
        }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            // Inside AllTargetsCondition this fails any non-empty target set; inside
            // AnyTargetCondition it never supplies a match.
            return false;
        }
    }
}
