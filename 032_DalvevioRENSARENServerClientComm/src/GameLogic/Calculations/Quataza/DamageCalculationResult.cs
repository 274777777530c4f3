/*
 * Rolls one hit's damage and applies it to the target. Both constructors only store inputs; all
 * work happens in ApplyLogicStateChanges. The damage range of the executing entity, plus the
 * source's when requested, is rolled. The roll then gets extra damage, range falloff, a
 * critical-table multiplier and the easy-difficulty reduction. Worn armor is subtracted, with
 * armor piercing as a floor, then the hit-area modifier and the target's natural armor. Along the
 * way the hit armor loses durability, a bark is queued on durability-state changes, floating text
 * is built and hit-area activities run. Last, the rounded damage goes to the base ApplyDamage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DamageCalculationResult : ADamageCalculationResult
    {
        /// <summary>
        /// Set at the start of ApplyLogicStateChanges, so the crit table lookup and the activity
        /// runs use the instance passed to that call.
        /// </summary>
        private IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Added to the rolled damage, or used instead of it when mOnlyAdditionalDamage is set;
        /// falloff, critical and difficulty multipliers still apply afterwards.
        /// </summary>
        private readonly float mAdditionalDamage;
        private readonly bool mOnlyAdditionalDamage;

        /// <summary>
        /// Only a precondition: the stealth-kill override also needs mParameters, so with the first
        /// constructor it never triggers.
        /// </summary>
        private readonly bool mCanStealthKill;

        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.HitQuality mHitQuality;

        private readonly bool mIgnoreArmor;

        private readonly bool mIncludeSourceDamage;

        /// <summary>
        /// The distance between these two positions feeds the range falloff. mTargetPosition is
        /// read from the target when the result is built, not when it is applied.
        /// </summary>
        private readonly IntVector2D mOriginalTargetPosition;
        private readonly IntVector2D mTargetPosition;

        private readonly EntityCalculationParameters mParameters;

        private readonly Action mUpdateDeathAction;

        /// <summary>
        /// For callers without EntityCalculationParameters; mParameters stays null here.
        /// </summary>
        public DamageCalculationResult(IntVector2D originalTargetPosition, Entity target, Entity source,
            Entity executingEntity, int targetAreaId, IRandomNumberGenerator randomNumberGenerator,
            bool includeSourceDamage, bool ignoreArmor,
            HitQuality targetPositionHitQuality,
            Action updateDeathAction = null, bool canStealthKill = false, float additionalDamage = 0, bool onlyAdditionalDamage = false)
            : base(source, target, executingEntity, randomNumberGenerator, targetAreaId)
        {
            mOriginalTargetPosition = originalTargetPosition;
            mTargetPosition = target.GetAgentGridPosition();
            mUpdateDeathAction = updateDeathAction;
            mCanStealthKill = canStealthKill;
            mHitQuality = targetPositionHitQuality;
            mIncludeSourceDamage = includeSourceDamage;
            mIgnoreArmor = ignoreArmor;
            mAdditionalDamage = additionalDamage;
            mOnlyAdditionalDamage = onlyAdditionalDamage;
        }

        /// <summary>
        /// Reads source, target, executing entity, rng, area id, original position, stealth flag
        /// and hit quality from the parameters, and keeps them for the stealth-kill check.
        /// </summary>
        public DamageCalculationResult(EntityCalculationParameters parameters, Entity target,
            bool includeSourceDamage, bool ignoreArmor,
            Action updateDeathAction = null, 
            float additionalDamage = 0, bool onlyAdditionalDamage = false)
            : base(parameters.Source, parameters.Target, parameters.ExecutingEntity,
                parameters.RandomNumberGenerator, parameters.TargetAreaId)
        {
            mOriginalTargetPosition = parameters.OriginalTargetPosition;
            mTargetPosition = parameters.Target.GetAgentGridPosition();


            mParameters = parameters;
            mUpdateDeathAction = updateDeathAction;
            mCanStealthKill = parameters.CanStealthKill;
            mHitQuality = parameters.SourceWorkspace.TargetPositionHitQuality;
            mIncludeSourceDamage = includeSourceDamage;
            mIgnoreArmor = ignoreArmor;
            mAdditionalDamage = additionalDamage;
            mOnlyAdditionalDamage = onlyAdditionalDamage;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;

            LogicStateResult result = new LogicStateResult();

            CriticalHit criticalHit = null;

            // A critical hit needs a critical hit quality and an executing entity with a
            // CriticalHitComponent. Only the first entry the named table resolves to is kept, and
            // it stays null if that is empty.
            if ((mHitQuality == HitQuality.CriticalHit) && (mExecutingEntity != null) &&
                mExecutingEntity.TryGetComponent(out CriticalHitComponent criticalHitComponent))
            {
                CritTableParameters critTableParameters = new CritTableParameters()
                {
                    RandomNumberGenerator = mRng,
                    StaticData = mGameworldInstance.StaticData,
                    TargetAreaId = mTargetAreaId
                };

                criticalHit = mGameworldInstance.StaticData.GameData.CriticalHitTables[
                    criticalHitComponent.CriticalHitTable].Resolve(critTableParameters).FirstOrDefault();
            }

            IStatusValueSystem statusValueSystem = mGameworldInstance.MetaSystemsContext.StatusValueSystem;
            List<Entity> targetArmorEntities = gameworldInstance.MetaSystemsContext.EquipmentSystem.GetArmorForTargetArea(Target, mTargetAreaId);



            // These accumulate the minimum and maximum damage the roll lies between. bonusStatus
            // later multiplies each armor piece's durability loss.
            float minimumDefence = 0;
            float maximumDefence = 0;
            float bonusStatus = 1f;

            if (mExecutingEntity != null && mExecutingEntity.TryGetComponent(out StatusValueContainer executingOwnerStatusValueContainer))
            {
                minimumDefence += executingOwnerStatusValueContainer[GameLogicIDs.ItemStatusValues.DamageMinimum].Value;
                maximumDefence += executingOwnerStatusValueContainer[GameLogicIDs.ItemStatusValues.DamageMaximum].Value;

                // ArmorShredding below 1, including unset, is raised to 1, so it can only increase
                // durability loss.
                bonusStatus = Math.Max(1f, mExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.ArmorShredding, 0));
            }

            // Skipped when the source is the executing entity, so the same damage values are not
            // added twice.
            if (mIncludeSourceDamage && mExecutingEntity != mSource)
            {
                StatusValueContainer sourceStatusValues = mSource.GetComponent<StatusValueContainer>();
                if (sourceStatusValues != null)
                {
                    minimumDefence += sourceStatusValues.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.DamageMinimum);
                    maximumDefence += sourceStatusValues.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.DamageMaximum);
                }
            }

            float statusRange = maximumDefence - minimumDefence;
            // Example: min 3, max 7 gives range 4; a roll of 0.5 gives floor(2.5) = 2, so damage
            // 5; a roll of 0.99 gives floor(4.95) = 4, so damage 7. The Math.Min clamp keeps the
            // result at or below the maximum.
            float statusValue = Convert.ToSingle(Math.Min(Math.Floor(mRng.GetRandomDouble() * (statusRange + 1f)), statusRange));
            float totalDamage = minimumDefence + statusValue;

            totalDamage = mOnlyAdditionalDamage ? mAdditionalDamage : totalDamage + mAdditionalDamage;
            
            if (mExecutingEntity != null && mExecutingEntity.TryGetComponent(out DamageRangeFalloffComponent rangeFalloffComponent))
            {
                totalDamage *= rangeFalloffComponent.GetRangeFalloff(mOriginalTargetPosition.DistanceTo(mTargetPosition));
            }

            float damageModification = 1f; // For example areas like the head will take more damage

            if (mTargetHitAreaComponent != null)
            {
                damageModification = mTargetHitAreaComponent.DamageModification;
            }

            if (criticalHit != null)
            {
                // Scales the damage after falloff but before the difficulty reduction and armor,
                // so armor is subtracted from the multiplied value.
                totalDamage *= criticalHit.HealthDamage;
            }

            // On easy difficulty, damage against player agents is cut to 60% before armor applies.
            if (gameworldInstance.CampaignEntity != null
                && (int)gameworldInstance.CampaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.Difficulty) 
                    == GameLogicIDs.DifficultySettingsKeys.Easy
                    && mTarget.HasComponent<IsPlayerAgentComponent>())
            {
                totalDamage *= .6f;
            }

            float totalArmorValue = 0, bodyArmour = 0;

            // Ignoring armor skips the durability loss, the armor subtraction and armor piercing,
            // leaving bodyArmour at 0.
            if (!mIgnoreArmor)
            {
                foreach (Entity armorPiece in targetArmorEntities)
                {
                    //Status values
                    StatusValueContainer armorStatusValues = armorPiece.GetComponent<StatusValueContainer>();
                    float armorStat = armorStatusValues.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.ArmorProtection);
                    float currentDurability = armorStatusValues.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.Durability);
                    // Current durability is read before ApplyDelta below, so this hit's protection
                    // uses the durability the piece had before the hit.
                    float maxDurability = armorStatusValues.GetById(GameLogicIDs.ItemStatusValues.Durability).MaxValue;

                    DurabilityStateComponent durabilityStateComponent;
                    int armorBeforeDamage = 0;

                    if (armorPiece.TryGetComponent(out durabilityStateComponent))
                    {
                        armorBeforeDamage = durabilityStateComponent.CurrentState.Id;
                    }

                    float armorTotalRemovedDurability = armorStatusValues
                        .GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.DurabilityLossPerUse)
                        * bonusStatus;

                    statusValueSystem.ApplyDelta(armorPiece, GameLogicIDs.ItemStatusValues.Durability, -1 * armorTotalRemovedDurability);

                    // Comparing the durability state id before and after the delta detects a state
                    // change caused by this hit.
                    if (durabilityStateComponent != null && durabilityStateComponent.CurrentState.Id != armorBeforeDamage)
                    {
                        result.AddQueued(new BarkCalculationResult(Target, "[level]/MercGenerics/BeingAttacked/ArmorLevelDecreased", false, SkillConstants.BarkChances.Always));
                    }

                    // Protection scales with remaining durability, rounded up: stat 10 at 45 of
                    // 100 durability gives ceil(4.5) = 5.
                    totalArmorValue += (float)Math.Ceiling(armorStat * (currentDurability / maxDurability));
                }

                if (mExecutingEntity != null)
                {
                    bodyArmour = mExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.ArmorPiercing);

                    // Armor piercing lowers total armor, never below 0, and also becomes the
                    // minimum damage in the formula below.
                    totalArmorValue = Math.Max(0, totalArmorValue - bodyArmour);
                }
            }

            var damageInt = 0;

            if (mExecutingEntity != null)
            {
                // Any nonzero IgnoreNaturalArmor skips the subtraction of the target's own
                // protection.
                damageInt = (int)mExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.IgnoreNaturalArmor);
            }

            // Example: damage 8, worn armor 12, piercing 3 gives armor 9; max(3, 8 - 9) = 3, then
            // times the hit-area modifier.
            float finalDamage = Math.Max(bodyArmour, totalDamage - totalArmorValue) * damageModification;

            if (!mIgnoreArmor && damageInt == 0)
            {
                finalDamage = Math.Max(0, finalDamage - Target.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.ArmorProtection));
            }

            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
            int intFinalDamage = (int)Math.Round(finalDamage);

            AddFloatingTextDamage(intFinalDamage);

            if (criticalHit != null)
            {
                mFloatingText.Append($"  {LocalizationManager.Translate("CriticalHit.Critical.Name").ToUpper()}");
                // The critical style replaces whatever style the damage text set.
                mFloatingTextStyle = "CriticalDamage";
            }

            if (damageModification > 1)
            {
                // Any hit-area modifier above 1 adds the headshot label, independent of a critical
                // hit.
                mFloatingText.Append($"  {LocalizationManager.Translate("CriticalHit.HeadShot.Name").ToUpper()}");
            }

            if (mCanStealthKill)
            {
                mIsStealthKill = mParameters != null && mParameters.SourceWorkspace.IsStealthKill;

                if (mIsStealthKill)
                {
                    // A stealth kill replaces the whole text, dropping the damage and critical or
                    // headshot labels added above.
                    mFloatingText = new StringBuilder(
                        LocalizationManager.Translate("FloatingText.SurpriseKill"));

                    // The damage is replaced with a fixed 999, regardless of the computed value.
                    intFinalDamage = 999;
                }
            }

            if (mTargetHitAreaComponent != null)
            {
                // Each activity id runs with the target as owner, position source and target, and
                // the executing entity as instigator.
                foreach (int activityId in mTargetHitAreaComponent.ActivityIds)
                {
                    mGameworldInstance.ActivitySystem.TryRunActivity(
                        activityId,
                        NullTriggerActivityContext.Instance,
                        mTarget,
                        mTarget.GetAgentGridPosition(),
                        mTarget,
                        mExecutingEntity,
                        mTargetAreaId
                    );
                }
            }

            if (mUpdateDeathAction != null)
            {
                // Invoked before the damage is applied.
                mUpdateDeathAction();
            }

            // The result is passed by ref so ApplyDamage can add to the same result that already
            // holds the queued bark.
            ApplyDamage(intFinalDamage, criticalHit, gameworldInstance.MetaSystemsContext.EventSystem, ref result);

            return result;
        }
    }
}
