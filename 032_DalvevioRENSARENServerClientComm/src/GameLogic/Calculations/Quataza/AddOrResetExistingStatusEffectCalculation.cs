/*
 * Creates an AddOrResetExistingStatusEffectCalculationResult for each entity, carrying a status
 * effect id and the ResetExisting flag. The id comes from StatusEffectId when it is non-zero.
 * Otherwise it is read from the triggering activity's context, which is why RequiredContextEntries
 * names ContextEntries.StatusEffectId.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddOrResetExistingStatusEffectCalculation : ASharedEntityCalculation
    {
        public int StatusEffectId { get; set; }
        public bool ResetExisting { get; set; }

        /// <summary>
        /// fsIgnore keeps FullSerializer from writing this computed list.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { yield return ContextEntries.StatusEffectId; } }

        [UsedImplicitly]
        public AddOrResetExistingStatusEffectCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            var statusEffectId = StatusEffectId;
            // Zero means no id was configured. For example, StatusEffectId 0 makes the result use
            // the context value, while 42 is used as given.
            if (StatusEffectId == 0)
            {
                statusEffectId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.StatusEffectId);
            }
            return new AddOrResetExistingStatusEffectCalculationResult(entity, statusEffectId, ResetExisting);
        }
    }
}
