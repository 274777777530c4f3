/*
 * Chooses a hit area on the target when none is set yet, by weighted random selection over the
 * target's TargetHitAreaComponents. Each weight is shifted by the source's TargetAreaLuck status
 * value. The chosen area id is written back into the shared EntityCalculationParameters, where
 * later calculations read it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
	public class ResolveUndefinedTargetAreaCalculation : AnEntityCalculation
	{
		[UsedImplicitly]
		public ResolveUndefinedTargetAreaCalculation()
		{ }

		public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
		{
			// An id of 0 means no area has been chosen yet.
			if (entityCalculationParameters.TargetAreaId != 0 || !entityCalculationParameters.Target.HasComponent<TargetHitAreaComponent>())
			{
				return; // area already defined or target has no target areas
			}

			var luck = entityCalculationParameters.Source.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.TargetAreaLuck);
			var weightedTargetAreas = WeightTargetAreas(luck, entityCalculationParameters.Target);

			if (weightedTargetAreas.Count > 0)
			{
				var resultValue = entityCalculationParameters.RandomNumberGenerator.SelectRandomItemFromWeightedList(weightedTargetAreas);
				entityCalculationParameters.TargetAreaId = resultValue;
			}
		}

		private List<IWeightedItem<int>> WeightTargetAreas(float luck, Entity entity)
		{
			var weightedTargetAreas = new List<IWeightedItem<int>>();

			foreach (var targetAreaComponent in entity.GetComponents<TargetHitAreaComponent>())
			{
				// Luck is added to every area's weight and the sum is floored at 0, e.g. weights 5
				// and 1 with luck -2 become 3 and 0.
				weightedTargetAreas.Add(new WeightedItem<int>(targetAreaComponent.Id, Math.Max(0,
					targetAreaComponent.TargetAreaWeight + luck
					)));
			}

			return weightedTargetAreas;
		}
	}
}
