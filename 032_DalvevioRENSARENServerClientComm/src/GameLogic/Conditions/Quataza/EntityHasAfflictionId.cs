/*
 * Entity condition that passes when the target carries an AfflictionStateComponent whose
 * AfflictionId equals the configured id.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class EntityHasAfflictionId : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        public int AfflictionId { get; set; }
        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public EntityHasAfflictionId() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // A target may hold several affliction components; any single match is enough, and a
            // target with none yields false.
            return context.Target.GetComponents<AfflictionStateComponent>().Any((aff) => aff.AfflictionId == AfflictionId);
        }
    }
}
