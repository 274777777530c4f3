/*
 * Produces an AddStatusEffectCalculationResult for each processed entity. It uses the configured
 * StatusEffectId or, when that is zero, the id from the trigger activity context.
 * RequiredContextEntries lists StatusEffectId even when a fixed id is configured.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddStatusEffectCalculation : ASharedEntityCalculation
    {
        public int StatusEffectId { get; set; }

		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get {
			    yield return ContextEntries.StatusEffectId;
			}
		}

		[UsedImplicitly]
        public AddStatusEffectCalculation()
        {
            
        }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			var statusEffectId = StatusEffectId;
			// Zero means unset. With StatusEffectId 0 the context entry is read; with 7, the value
			// 7 is used as given.
			if (StatusEffectId == 0)
			{
				statusEffectId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.StatusEffectId);
			}

			return new AddStatusEffectCalculationResult(entity, statusEffectId);
		}
	}
}
