using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	/// <summary>
	/// Turns a hit into a critical hit by rolling against a crit rating. The rating is the
	/// executing entity's base value plus the source's stat for the attack type. A miss is never
	/// upgraded.
	/// </summary>
	public class ResolveCriticalHitQualityCalculation : ASharedEntityCalculation
	{ 
		public AttackTypes AttackType { get; set; }
		public Boolean IsSingleShot { get; set; }

		[UsedImplicitly]
		public ResolveCriticalHitQualityCalculation()
		{ }

		protected override ICalculationResult GenerateCalculationResult
			(ICalculationParameters calculationParameters, Entity target)
		{
			if (calculationParameters.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss)
			{
				return null;
			}

			var critRating = calculationParameters.ExecutingEntity.GetStatusValueOrDefault(262252); // actually, this number is conceptually wrong, because the crit rating should be calculated, whereas there should be e.g. a crit chance
			StatusValueContainer sourceStatus;
			if (!calculationParameters.Source.TryGetComponent(out sourceStatus))
			{
				Logger.Debug.Error("Something without a StatusValueContainer is using the ResolveCriticalHitQualityCalculation");
			}

			// The attack-type stat is added on top of the base rating. An unknown type only logs a
			// warning and keeps the base rating.
			switch (AttackType)
			{
				case AttackTypes.Firearm:
					critRating += GetCritChanceFromWeaponClass(sourceStatus, calculationParameters.ExecutingEntity, IsSingleShot);
					break;
				case AttackTypes.Throwing:
					critRating += sourceStatus == null ? 0 : sourceStatus
						.GetByIdOrReturnDefault(458771);
					break;
				case AttackTypes.Melee:
					critRating += sourceStatus == null ? 0 : sourceStatus
						.GetByIdOrReturnDefault(458772);
					break;
				default:
					Logger.Debug.Warning("Wrong critical attack type set in ResolveCriticalHitQualityCalculation.cs");
					break;
			}

			// Critical Chance debuffs on a certain difficulty level for the players
			if ((int) calculationParameters.GameworldInstance.CampaignEntity.GetStatusValueOrDefault(1638400) == 917504 && 
				target.HasComponent<IsPlayerAgentComponent>())
			{
				// Cuts the rating by 30 percent for player targets on this difficulty, so a rating
				// of 0.5 becomes 0.35.
				critRating -= critRating * 0.3f;
			}

			// The rating is compared directly with the random double, so a higher rating gives a
			// critical hit more often.
			if (calculationParameters.RandomNumberGenerator.GetRandomDouble() <= critRating)
			{
				calculationParameters.SourceWorkspace.TargetPositionHitQuality = HitQuality.CriticalHit;
			}

			// The outcome is written into the workspace, so no result object is returned.
			return null;
		}

		/// <summary>
		/// Single shots use their own stat and ignore the weapon type. Otherwise a listed weapon
		/// type replaces the generic firearm stat, and any other type keeps it.
		/// </summary>
		private float GetCritChanceFromWeaponClass(StatusValueContainer sourceContainer, Entity weapon, Boolean isSingleShot)
		{
			if(sourceContainer == null) { return 0; }
			if (isSingleShot) { return sourceContainer.GetByIdOrReturnDefault(458909); }

			var crit = sourceContainer.GetByIdOrReturnDefault(458762);

			if (weapon != null)
			{
				var weaponDefinitionComponents = weapon.GetComponent<WeaponDefinitionComponent>();
				if (weaponDefinitionComponents != null)
				{
					switch (weaponDefinitionComponents.WeaponType)
					{
						case 2818048: crit = sourceContainer.GetByIdOrReturnDefault(458908); break;
						case 2818049: crit = sourceContainer.GetByIdOrReturnDefault(458907); break;
						case 2818051: crit = sourceContainer.GetByIdOrReturnDefault(458905); break;
						case 2818052: crit = sourceContainer.GetByIdOrReturnDefault(458904); break;
						case 2818054: crit = sourceContainer.GetByIdOrReturnDefault(458906); break;
						case 2818053: crit = sourceContainer.GetByIdOrReturnDefault(458903); break;
						case 2818055: crit = sourceContainer.GetByIdOrReturnDefault(458902); break;
					}
				}
			} 

			return crit; 

		}

		public enum AttackTypes
		{
			Firearm,
			Melee,
			Throwing
		}
	}
}
