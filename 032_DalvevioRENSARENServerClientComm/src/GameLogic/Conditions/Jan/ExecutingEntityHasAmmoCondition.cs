/*
 * Checks the executing entity, not the source, for ammo by calling ConditionHelper.HasAmmo, and
 * adds any failure text it reports to the context's failed-condition details.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class ExecutingEntityHasAmmoCondition : ASourceCondition, IBaseCondition
    {
        [UsedImplicitly]
        public ExecutingEntityHasAmmoCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // The callback only records the reason for a failure; the boolean that HasAmmo returns
            // alone decides the condition.
            return ConditionHelper.HasAmmo(context.ExecutingEntity, failedText =>
            {
                context.AddFailedConditionDetail(failedText);
            });
        }
    }
}
