/*
 * Decides whether a hit that is not a miss becomes a critical hit. It sums a crit value from the
 * executing entity and an attack-type modifier from the source's status values, scales that down
 * for player targets on Easy, and rolls against it. The outcome is written into
 * SourceWorkspace.TargetPositionHitQuality rather than returned, so GenerateCalculationResult
 * always returns null.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ResolveCriticalHitQualityCalculation : ASharedEntityCalculation
	{ 
		/// <summary>
		/// Picks which source modifier is added; a value outside the three enum members only logs a
		/// warning and adds nothing.
		/// </summary>
		public AttackTypes AttackType { get; set; }
		/// <summary>
		/// Only read for Firearm attacks, where it makes the single-shot modifier replace every
		/// other firearm modifier.
		/// </summary>
		public Boolean IsSingleShot { get; set; }

		[UsedImplicitly]
		public ResolveCriticalHitQualityCalculation()
		{ }

		protected override ICalculationResult GenerateCalculationResult
			(ICalculationParameters calculationParameters, Entity target)
		{
			// A miss can't be upgraded, so nothing is rolled.
			if (calculationParameters.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss)
			{
				return null;
			}

			var critRating = calculationParameters.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.BaseCriticalChance); // actually, this number is conceptually wrong, because the crit rating should be calculated, whereas there should be e.g. a crit chance
			StatusValueContainer sourceStatus;
			// Execution goes on without the container; every branch below treats a null container
			// as a modifier of 0.
			if (!calculationParameters.Source.TryGetComponent(out sourceStatus))
			{
				Logger.Debug.Error("Something without a StatusValueContainer is using the ResolveCriticalHitQualityCalculation");
			}

			switch (AttackType)
			{
				case AttackTypes.Firearm:
					critRating += GetCritChanceFromWeaponClass(sourceStatus, calculationParameters.ExecutingEntity, IsSingleShot);
					break;
				case AttackTypes.Throwing:
					critRating += sourceStatus == null ? 0 : sourceStatus
						.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.ThrowingCriticalChanceModifier);
					break;
				case AttackTypes.Melee:
					critRating += sourceStatus == null ? 0 : sourceStatus
						.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.MeleeCriticalChanceModifier);
					break;
				default:
					Logger.Debug.Warning("Wrong critical attack type set in ResolveCriticalHitQualityCalculation.cs");
					break;
			}

			// Critical Chance debuffs on a certain difficulty level for the players
			if ((int) calculationParameters.GameworldInstance.CampaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.Difficulty) == GameLogicIDs.DifficultySettingsKeys.Easy && 
				target.HasComponent<IsPlayerAgentComponent>())
			{
				// Removes 30% of the rating, e.g. 0.2 becomes 0.14.
				critRating -= critRating * 0.3f;
			}

			// The rating is used directly as a probability: with 0.14, a roll up to 0.14 turns the
			// hit critical, and otherwise the existing hit quality is kept.
			if (calculationParameters.RandomNumberGenerator.GetRandomDouble() <= critRating)
			{
				calculationParameters.SourceWorkspace.TargetPositionHitQuality = HitQuality.CriticalHit;
			}

			return null;
		}

		/// <summary>
		/// Returns the source's generic firearm modifier, replaced (not added to) by a weapon-class
		/// modifier when the weapon entity's WeaponDefinitionComponent names one of the seven
		/// listed types.
		/// </summary>
		private float GetCritChanceFromWeaponClass(StatusValueContainer sourceContainer, Entity weapon, Boolean isSingleShot)
		{
			if(sourceContainer == null) { return 0; }
			if (isSingleShot) { return sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierSingleShotWeapons); }

			var crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.FirearmCriticalChanceModifier);

			if (weapon != null)
			{
				// The executing entity passed in as weapon may lack this component, and then the
				// generic modifier stays.
				var weaponDefinitionComponents = weapon.GetComponent<WeaponDefinitionComponent>();
				if (weaponDefinitionComponents != null)
				{
					// A weapon type not listed here also keeps FirearmCriticalChanceModifier.
					switch (weaponDefinitionComponents.WeaponType)
					{
						case GameLogicIDs.WeaponTypes.AssaultRifle: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierAssault); break;
						case GameLogicIDs.WeaponTypes.HeavyWeapons: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierHeavyWeapon); break;
						case GameLogicIDs.WeaponTypes.Pistol: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierPistol); break;
						case GameLogicIDs.WeaponTypes.Rifle: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierSniper); break;
						case GameLogicIDs.WeaponTypes.SMG: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierSmg); break;
						case GameLogicIDs.WeaponTypes.Shotgun: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierShotgun); break;
						case GameLogicIDs.WeaponTypes.Special: crit = sourceContainer.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.CritModifierSpecialWeapon); break;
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
