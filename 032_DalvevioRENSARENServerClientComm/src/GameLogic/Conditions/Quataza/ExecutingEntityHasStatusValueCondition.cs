/*
 * Entity condition that passes when the executing entity exists and has the status value
 * identified by StatusValueId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class ExecutingEntityHasStatusValueCondition : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        public int StatusValueId { get; set; }

        [UsedImplicitly]
        public ExecutingEntityHasStatusValueCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // A null executing entity yields false. Only the HasStatusValue check is made, and no
            // amount is compared here.
            if (context.ExecutingEntity != null && context.ExecutingEntity.HasStatusValue(StatusValueId))
            {
                return true;
            }

            return false;
        }
    }
}
