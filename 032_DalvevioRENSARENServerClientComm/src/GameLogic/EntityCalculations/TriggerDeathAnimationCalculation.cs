/*
 * Source calculation that queues an animator change setting the source's Dead parameter to true.
 * Two static helpers pick a death timeline path and queue a simple death animation result.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class TriggerDeathAnimationCalculation : ASourceCalculation
	{
		public override void ApplyTo(ActivityParameters activityContext)
		{
			// The parameter change is queued as a source result, so it applies when the queue is
			// processed, not here.
			var changeParametersResult =
				new ChangeAnimatorParametersCalculationResult(activityContext.Source,
					new AnimatorParameterChangeBool(AnimatorParameters.Dead, true));

			activityContext.ResultBuilder.AddSourceResult(changeParametersResult);
		}

		/// <summary>
		/// Picks the death timeline: a non-empty override on the gameplay properties wins;
		/// otherwise null when no attacker weapon is recorded, else a random entry from that
		/// weapon's kill timeline paths.
		/// </summary>
		private static string SelectTimeline(GameplayPropertiesComponent gameplayPropertiesComponent,
			LastAttackedByComponent lastAttackedByComponent, IRandomNumberGenerator randomNumberGenerator)
		{
			if(!String.IsNullOrEmpty(gameplayPropertiesComponent.DeathTimelinePrefabPathOverride))
				return gameplayPropertiesComponent.DeathTimelinePrefabPathOverride;

			if(lastAttackedByComponent.LastAttackersWeapon == null)
				return null;

			var deathTimelines = lastAttackedByComponent.LastAttackersWeapon
														.GetComponent<WeaponDefinitionComponent>().KillTimelinePrefabPaths;

			return randomNumberGenerator.SelectRandomItem(deathTimelines);
		}

		/// <summary>
		/// Queued among the source results, though the animation is built for the given entity.
		/// </summary>
		private static void AddSimpleDeadResult(ICalculationResultQueueBuilder resultBuilder, Entity entity)
		{
			resultBuilder.AddSourceResult(new SimpleDeathAnimationResult(entity));
		}
	}
}
