/*
 * Computes the chance that an attack from the source entity hits, as a value from 0.01 to 1, and
 * stores it in the source workspace together with a list of localized bonus and penalty details.
 * ApplyTo first scores the attacker's own position and then each side-step position. It keeps the
 * highest score and only that position's detail list, so each candidate collects details into its
 * own list. ChanceToHit starts from the weapon or skill base value, then adds or multiplies in
 * aiming, hit area, recoil, darkness, height, stance, range and cover in a fixed order. Because
 * the steps mix additive and multiplicative changes, reordering them changes results. Tooltips
 * only use the base value from GetInitialCTH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using FullSerializer;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChanceToHitCalculation : AnEntityCalculation, ITooltipRelevantCalculation
    {
        /// <summary>
        /// Subtracted from cth, scaled by the hit area's cover modification and the graded flanking
        /// value; doubled when the target kneels or lies prone.
        /// </summary>
        public const float COVER_PENALTY = 0.4f;
        /// <summary>
        /// Concealment counterpart of COVER_PENALTY, used only when the cover branch isn't taken.
        /// </summary>
        public const float CONCEALMENT_PENALTY = 0.2f;
        public const float MELEE_STEALTH_BONUS = 1f;
        public const float MELEE_SKILL_PENALITY = 0.12f;
        /// <summary>
        /// A ranged attack counts as higher or lower only when the sector heights differ by at
        /// least this much; for example, heights 5 and 3 qualify, but 5 and 3.5 do not.
        /// </summary>
        public const float HEIGHT_DIFFERENCE_FOR_CHANGE = 2f;
        /// <summary>
        /// Applied as ×1.2 when shooting down and ×0.8 when shooting up.
        /// </summary>
        public const float HEIGHT_CHANGE = 0.2f;
        /// <summary>
        /// Ranged attacks on a kneeling or prone target are penalized from this distance on, or at
        /// any distance when the target stands higher.
        /// </summary>
        public const float PRONE_DISTANCE_FOR_PENALTY = 10f;
        public const float PRONE_PENALTY = 0.2f;
        public const float TARGET_PRONE_MELEE_BONUS = 0.5f;
        /// <summary>
        /// Range falloff between 0.95 and 1.05 is treated as neutral: it neither changes cth nor
        /// adds a detail.
        /// </summary>
        public const float RANGE_BUFFER = 0.05f;

        /// <summary>
        /// Selects which base stat, range component and modifier sections ChanceToHit applies; an
        /// unlisted value gives a base of 0 with a warning.
        /// </summary>
        public ResolveCriticalHitQualityCalculation.AttackTypes AttackType { get; set; }

        /// <summary>
        /// When set, the cover branch is skipped, and the concealment check is evaluated in its
        /// place.
        /// </summary>
        public bool IgnoreCover { get; set; }

        /// <summary>
        /// Lets a firearm attack take CTH_SHOT_COST as its base when the source has that value.
        /// </summary>
        public bool IsSingleShot { get; set; }

        /// <summary>
        /// Holds one pending detail line; details are buffered per candidate position and only
        /// forwarded for the winning one.
        /// </summary>
        private class ChanceToHitDetailDataType
        {
            public string Detail;
            public bool IsBonus;
        }

        /// <summary>
        /// Kept out of FullSerializer serialization; it yields only this calculation, so it is its
        /// own tooltip contributor.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            get { yield return this; }
        }

        [UsedImplicitly]
        public ChanceToHitCalculation()
        {
        }

        /// <summary>
        /// Shows only the base chance from GetInitialCTH as the maximum, without workspace
        /// modifiers or any situational factor; leaves parameters untouched when the source has no
        /// StatusValueContainer.
        /// </summary>
        public void UpdateTooltipInformations(TooltipCollectorParameters parameters)
        {
            if (parameters.Source.TryGetComponent(out StatusValueContainer statusValues) == false)
                return;

            parameters.MaxChanceForSuccess = GetInitialCTH(parameters.Source, statusValues, AttackType);
        }

        #region Plugin Specific Implemention

        /// <summary>
        /// Scores the attacker's current (or modified) position and every side-step position, then
        /// writes the best score and that position's details to the parameters.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            IntVector2D ownPosition;

            // A modified source position, when present, overrides the entity's grid position, so
            // previews can be scored from a hypothetical spot.
            var sourcePosition = parameters.SourceWorkspace.ModifiedSourcePosition;
            if (sourcePosition != null)
            {
                ownPosition = sourcePosition.GetValueOrDefault();
            }
            else
            {
                ownPosition = parameters.Source.GetAgentGridPosition();
            }

            var chanceToHitDetailList = new List<ChanceToHitDetailDataType>();
            var normalChance = ChanceToHit(parameters, ownPosition, AttackType, IgnoreCover, chanceToHitDetailList);
            SideStepEvaluator sideStepEvaluator = new SideStepEvaluator(parameters.GameworldInstance.RuntimeGrid);

            // This target position is used only to find side steps; ChanceToHit itself reads
            // parameters.TargetPosition for distance, height and cover.
            IntVector2D targetPosition;
            if (parameters.Target != null)
            {
                targetPosition = parameters.Target.GetAgentGridPosition();
            }
            else
            {
                targetPosition = parameters.TargetPosition;
            }

            // Each returned side-step position is scored with the same attack settings as the real
            // position.
            SideStepResult[] sideSteps = sideStepEvaluator.GetSideSteps(ownPosition,
                targetPosition,
                parameters.Source.GetComponent<SideSteppingComponent>());

            foreach (SideStepResult sideStep in sideSteps)
            {
                var sideChanceToHitDetailList = new List<ChanceToHitDetailDataType>();
                var sideChance = ChanceToHit(parameters,
                    sideStep.Position,
                    AttackType,
                    IgnoreCover,
                    sideChanceToHitDetailList);
                // Strictly greater, so on a tie the original position and its details win over a
                // side step.
                if (sideChance > normalChance)
                {
                    normalChance = sideChance;
                    chanceToHitDetailList = sideChanceToHitDetailList;
                }
            }

            // Details are published only once, after the winner is chosen, so discarded candidates
            // leave no trace.
            AddFinalChanceToHitDetail(parameters, chanceToHitDetailList);
            parameters.SourceWorkspace.ChanceForSuccess = normalChance;
        }

        /// <summary>
        /// Returns the clamped chance for an attack from ownPosition and appends a detail entry for
        /// each factor that applied to cthDetailList.
        /// </summary>
        private float ChanceToHit(EntityCalculationParameters parameters,
            IntVector2D ownPosition,
            ResolveCriticalHitQualityCalculation.AttackTypes attackType,
            bool ignoreCover,
            List<ChanceToHitDetailDataType> cthDetailList)
        {
            // Set by the height step: -1 when the attacker is higher, 1 when the target is higher,
            // 0 otherwise; it is read only by the target-stance step.
            int flankingFactor = 0;
            bool hasAffliction;
            // Tracks the environment's effect (height, focus, stance, cover) separately from cth,
            // starting at 1, so the final step can report an overall environment bonus or penalty.
            var coverFactor = 1f;
            // Without a StatusValueContainer there is no base value to read, so the attack counts
            // as a certain hit and no details are recorded.
            if (parameters.Source.TryGetComponent(out StatusValueContainer sourceContainer) == false)
            {
                Logger.Debug.Error("Something without a StatusValueContainer is using the ChanceToHitCalculation, defaulting to 100% CTH");
                return 1;
            }


            var statusEffects = parameters.Source.GetComponents<StatusEffectComponent>();
            // The base comes from the source's stats, and the workspace's ModifierMaxCtH is added
            // on top before any other factor.
            var cth = GetInitialCTH(parameters.Source, sourceContainer, attackType) +
                      parameters.SourceWorkspace.ModifierMaxCtH;

            #region Aiming

            if (attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Firearm ||
                attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Throwing)
            {
                // The aiming step only runs when the trigger context supplies an
                // AdditionalChanceToHit number.
                if (parameters.SourceWorkspace.TriggerActivityContext.HasNumber(TriggerActivity.SkillParameters
                    .AdditionalChanceToHit))
                {
                    var aimingThrowBonus =
                        parameters.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity
                            .SkillParameters.AdditionalChanceToHit);
                    
                    // Stays 0 unless the context supplies an AimMultiplier, in which case the
                    // stance AIM value is scaled in; for example, 0.1 + 0.5 × 0.2 = 0.2.
                    var aimMultiplier = 0f;
                    parameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsFloat(TriggerActivity
                        .SkillParameters.AimMultiplier, out aimMultiplier);
                    var stanceAimBonus = parameters.ExecutingEntity.GetStatusValueOrDefault(StatusValueId.AIM, 0);
                    
                    if(aimMultiplier > 0)
                        aimingThrowBonus += aimMultiplier * stanceAimBonus;
                    
                    // A zero or negative aiming total is dropped, not subtracted, and produces no
                    // detail.
                    if (aimingThrowBonus > 0)
                    {
                        cth += aimingThrowBonus;
                        cthDetailList.Add(new ChanceToHitDetailDataType()
                        {
                            Detail = LocalizationManager.Translate("CTH.AimingBonus"),
                            IsBonus = true
                        });
                    }
                }
            }

            #endregion

            #region Modify CTH based on target hit area

            // Defaults to 1 when there is no target or hit area, so cover then applies at full
            // strength; a hit area can scale or, at 0, disable cover and concealment.
            var chanceToHitModification = 1f;
            if (parameters.Target != null)
            {
                var targetHitAreaComponent =
                    parameters.Target.GetTargetHitAreaComponent(parameters.TargetAreaId);
                if (targetHitAreaComponent != null)
                {
                    // The hit area scales cth directly, and its separate cover modification is
                    // remembered for the cover step.
                    cth *= targetHitAreaComponent.ChanceToHitModification;
                    chanceToHitModification = targetHitAreaComponent.CoverModification;
                }
            }

            #endregion


            #region recoil

            if (attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Firearm ||
                attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Throwing)
            {
                var burstPenality = parameters.SourceWorkspace.BurstPenalty;
                // Only a burst penalty below 1 counts; for example, 0.8 turns a cth of 0.6 into
                // 0.48, while values of 1 or more are ignored.
                if (burstPenality < 1)
                {
                    cth *= burstPenality;
                    cthDetailList.Add(new ChanceToHitDetailDataType()
                    {
                        Detail = LocalizationManager.Translate("CTH.RecoilPenalty"),
                        IsBonus = false
                    });
                }
            }

            #endregion

            #region affliction

            // The affliction step only adds a detail line; cth is not changed here.
            switch (attackType)
            {
                    case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                        if (sourceContainer.TryGet(StatusValueId.CTH_FIREARMS, out var statusValue))
                        {
                            hasAffliction =
                                statusValue.HasModifier(StatusValueModifierType.Affliction);
                        }
                        else
                        {
                            hasAffliction = false;
                        }

                        break;
                    case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                        if (sourceContainer.TryGet(StatusValueId.CTH_THROW, out var statusValue1))
                        {
                            hasAffliction =
                                statusValue1.HasModifier(StatusValueModifierType.Affliction);
                        }
                        else
                        {
                            hasAffliction = false;
                        }

                        break;
                    case ResolveCriticalHitQualityCalculation.AttackTypes.Melee:

                        if (sourceContainer.TryGet(StatusValueId.CTH_MELEE, out var statusValue2))
                        {
                            hasAffliction =
                                    statusValue2.HasModifier(StatusValueModifierType.Affliction);
                        }
                        else
                        {
                            hasAffliction = false;
                        }
           
                            break;
                    default:
                        hasAffliction = false;
                        break;
            }

            if (hasAffliction == true)
            {
                cthDetailList.Add(new ChanceToHitDetailDataType()
                {
                    Detail = LocalizationManager.Translate("CTH.AfflictionPenalty"),
                    IsBonus = false
                });
            }

            #endregion
            #region night / light disability

            // For Firearm and Throwing, hasAffliction is reassigned to whether the matching stat
            // has a DayNightCycle modifier; for other attack types it keeps the value from the
            // affliction check.
            switch (attackType)
            {
                case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                    if (sourceContainer.TryGet(StatusValueId.CTH_FIREARMS, out var statusValueId))
                    {
                        hasAffliction =
                                statusValueId.HasModifier(StatusValueModifierType.DayNightCycle);
                    }
                    else
                    {
                        hasAffliction = false;
                    }

                    break;
                case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                    if (sourceContainer.TryGet(StatusValueId.CTH_THROW, out var statusValueId1))
                    {
                        hasAffliction =
                                statusValueId1.HasModifier(StatusValueModifierType.DayNightCycle);
                    }
                    else
                    {
                        hasAffliction = false;
                    }

                    break;
            }

            // This branch runs when the target stands in darkness and the source has no
            // NightOpsComponent.
            if (parameters.Target != null &&
                parameters.Target.HasStatusEffect(StatusEffectId.DARKNESS) &&
                parameters.Source.HasComponent<NightOpsComponent>() == false)
            {
                // If the target has positive OPERATION_SIGHT, ranged attacks gain 0.2 added to
                // cth, and no darkness details are recorded.
                if (parameters.Target.GetStatusValueOrDefault(StatusValueId.OPERATION_SIGHT, 0) > 0)
                {
                    switch (attackType)
                    {
                        case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                            cth += (float) Math.Abs(-0.2);
                            break;
                        case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                            cth += (float) Math.Abs(-0.2);
                            break;

                    }
                }
                else
                {
                    // These branches only add detail lines, based on the source's own DARKNESS and
                    // LIGHTSENSITIVE effects; cth is left unchanged.
                    if (hasAffliction)
                    {
                        if (HasStatusEffect(statusEffects, StatusEffectId.DARKNESS))
                        {
                            cthDetailList.Add(new ChanceToHitDetailDataType()
                            {
                                Detail = LocalizationManager.Translate("CTH.NightPenalty"),
                                IsBonus = false
                            });
                        }

                        if (HasStatusEffect(statusEffects, StatusEffectId.LIGHTSENSITIVE))
                        {
                            cthDetailList.Add(new ChanceToHitDetailDataType()
                            {
                                Detail = LocalizationManager.Translate("CTH.LightSensitive"),
                                IsBonus = false
                            });
                        }
                    }
                }
            }
            else if (hasAffliction)
            {
                if (HasStatusEffect(statusEffects, StatusEffectId.DARKNESS))
                {
                    cthDetailList.Add(new ChanceToHitDetailDataType()
                    {
                        Detail = LocalizationManager.Translate("CTH.NightPenalty"),
                        IsBonus = false
                    });
                }

                if (HasStatusEffect(statusEffects, StatusEffectId.LIGHTSENSITIVE))
                {
                    cthDetailList.Add(new ChanceToHitDetailDataType()
                    {
                        Detail = LocalizationManager.Translate("CTH.LightSensitive"),
                        IsBonus = false
                    });
                }
            }

            #endregion

            #region Height

            if (attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Firearm ||
                attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Throwing)
            {
                // Both heights are read from the runtime grid; the attacker's sector comes from
                // the entity's grid position, not from the candidate ownPosition.
                var ownSectorHeight =
                    parameters.GameworldInstance.RuntimeGrid[parameters.Source.GetAgentGridPosition()].Height;
                var targetSectorHeight = parameters.GameworldInstance.RuntimeGrid[parameters.TargetPosition].Height;
                // Both checks cannot pass at once, because the threshold is positive.
                if (ownSectorHeight >= targetSectorHeight + HEIGHT_DIFFERENCE_FOR_CHANGE)
                {
                    flankingFactor = -1;
                    cth *= 1 + HEIGHT_CHANGE;
                    coverFactor *= 1 + HEIGHT_CHANGE;
                }

                if (targetSectorHeight >= ownSectorHeight + HEIGHT_DIFFERENCE_FOR_CHANGE)
                {
                    flankingFactor = 1;
                    cth *= 1 - HEIGHT_CHANGE;
                    coverFactor *= 1 - HEIGHT_CHANGE;
                }
            }

            #endregion

            #region stances

            if (attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Firearm)
            {
                var focusValue = parameters.ExecutingEntity.GetStatusValueOrDefault(StatusValueId.FOCUS, 0);
                // Focus needs a firearm attack and a kneeling source; for example, a focus of 0.25
                // gives ×1.25 on both cth and coverFactor.
                if (focusValue > 0 && parameters.Source.TryGetComponent(out StanceStateComponent stanceState1) &&
                    stanceState1.CurrentState.Id == StanceID.Kneeling)
                {
                    cth *= 1 + focusValue;
                    coverFactor *= 1 + focusValue;
                }
            }

            //start target stance check
            if (parameters.Target != null && parameters.Target.TryGetComponent(out StanceStateComponent targetStance))
            {
                // Kneeling and prone targets are treated alike here.
                if (targetStance.CurrentState.Id == StanceID.Kneeling || targetStance.CurrentState.Id == StanceID.Prone)
                {
                    switch (attackType)
                    {
                        case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                        case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                            var distance = parameters.TargetPosition.DistanceTo(ownPosition);

                            // A ranged attack is penalized when the target is at least two height
                            // units higher (flankingFactor 1) or at least 10 units away; for
                            // example, a prone target 12 units away gives ×0.8.
                            if (flankingFactor > 0 || distance >= PRONE_DISTANCE_FOR_PENALTY)
                            {
                                cth *= 1f - PRONE_PENALTY;
                                coverFactor *= 1f - PRONE_PENALTY;
                            }

                            break;
                        case ResolveCriticalHitQualityCalculation.AttackTypes.Melee:
                            // Melee attacks against a kneeling or prone target get ×1.5.
                            cth *= 1 + TARGET_PRONE_MELEE_BONUS;
                            coverFactor *= 1 + TARGET_PRONE_MELEE_BONUS;
                            break;
                    }
                }
            }

            #endregion

            #region range

            var rangeFalloff = 0f;
            switch (attackType)
            {
                case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                    var distance = parameters.TargetPosition.DistanceTo(ownPosition);
                    // Firearm falloff comes only from the executing entity; with no such
                    // component, range has no effect.
                    if (parameters.ExecutingEntity.TryGetComponent(out WeaponRangeFalloffComponent rangeFalloffComponent))
                    {
                        rangeFalloff = rangeFalloffComponent.GetRangeFalloff(distance);
                        // A falloff below 0.95 always scales cth; a too-near or too-far detail is
                        // added only if the distance lies below the first or above the second
                        // optimal range entry.
                        if (rangeFalloff < 1 - RANGE_BUFFER)
                        {
                            var weaponRanges = rangeFalloffComponent.GetOptimalWeaponRanges();
                            if (distance < weaponRanges[0])
                            {
                                cthDetailList.Add(new ChanceToHitDetailDataType()
                                {
                                    Detail = LocalizationManager.Translate("CTH.RangePenaltyTooNear"),
                                    IsBonus = false
                                });    
                            }
                            else if (distance > weaponRanges[1])
                            {
                                cthDetailList.Add(new ChanceToHitDetailDataType()
                                {
                                    Detail = LocalizationManager.Translate("CTH.RangePenaltyTooFar"),
                                    IsBonus = false
                                });
                            }
                            
                            cth *= rangeFalloff;
                        }

                        //Only give bonus if greater than 5% Buffer
                        if (rangeFalloff > 1 + RANGE_BUFFER)
                        {
                            // Only a falloff above 1.05 is a bonus; for example, 1.1 raises 0.5 to
                            // 0.55, while 0.97 or 1.03 leaves cth unchanged.
                            cthDetailList.Add(new ChanceToHitDetailDataType()
                            {
                                Detail = LocalizationManager.Translate("CTH.RangeBonus"),
                                IsBonus = true
                            });     
                            cth *= rangeFalloff;
                        }
                    }

                    break;
                case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                    var throwDistance = parameters.TargetPosition.DistanceTo(ownPosition);

                    // Throwing falloff is taken from the executing entity first, falling back to
                    // the source entity.
                    ThrowingRangeFalloffComponent throwingRangeFalloff =
                        parameters.ExecutingEntity.GetComponent<ThrowingRangeFalloffComponent>() ??
                        parameters.Source.GetComponent<ThrowingRangeFalloffComponent>();

                    if (throwingRangeFalloff != null)
                    {
                        rangeFalloff = throwingRangeFalloff.GetRangeFalloff(throwDistance);
                        // Same banded rule as the firearm case: below 0.95 it is a penalty, with a
                        // near or far detail only outside the optimal range.
                        if (rangeFalloff < 1 - RANGE_BUFFER)
                        {
                            var weaponRanges = throwingRangeFalloff.GetOptimalWeaponRanges();
                            if (throwDistance < weaponRanges[0])
                            {
                                cthDetailList.Add(new ChanceToHitDetailDataType()
                                {
                                    Detail = LocalizationManager.Translate("CTH.RangePenaltyTooNear"),
                                    IsBonus = false
                                });    
                            }
                            else if (throwDistance > weaponRanges[1])
                            {
                                cthDetailList.Add(new ChanceToHitDetailDataType()
                                {
                                    Detail = LocalizationManager.Translate("CTH.RangePenaltyTooFar"),
                                    IsBonus = false
                                });
                            }
                            
                            cth *= rangeFalloff;
                        }

                        if (rangeFalloff > 1 + RANGE_BUFFER)
                        {
                            cthDetailList.Add(new ChanceToHitDetailDataType()
                            {
                                Detail = LocalizationManager.Translate("CTH.RangeBonus"),
                                IsBonus = true
                            });     
                            cth *= rangeFalloff;
                        }
                    }

                    break;
            }

            #endregion

            #region Cover

            if (attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Firearm ||
                attackType == ResolveCriticalHitQualityCalculation.AttackTypes.Throwing)
            {
                // Cover applies only when the cover system finds cover between the candidate
                // position and the target, cover isn't ignored, and the hit area allows cover.
                if (parameters.GameworldInstance.CoverSystem.DetermineCover(ownPosition, parameters.TargetPosition, parameters.Target) !=
                    NoCover.Instance &&
                    ignoreCover == false && chanceToHitModification > 0)
                {
                    var flankedValue = CoverHelpers.GetFlankedValue(parameters.TargetPosition,
                        parameters.GameworldInstance,
                        ownPosition);
                    // For example, with a modification of 1 and a graded flanking value of 1, the
                    // penalty is 0.4; against a kneeling target it is 0.8, so cth 0.9 becomes 0.1
                    // before the clamp.
                    var coverPenalty =
                        COVER_PENALTY * chanceToHitModification * CoverHelpers.GradeFlankingValue(flankedValue);

                    if (parameters.Target != null &&
                        parameters.Target.TryGetComponent(out StanceStateComponent stanceState))
                    {
                        if (stanceState.CurrentState.Id == StanceID.Kneeling ||
                            stanceState.CurrentState.Id == StanceID.Prone)
                            coverPenalty *= 2;
                    }

                    // A zero graded flanking value makes the penalty 0, so nothing is subtracted.
                    if (coverPenalty > 0)
                    {
                        cth -= coverPenalty;
                        coverFactor -= coverPenalty;
                    }
                }
                else if (parameters.GameworldInstance.ConcealmentSystem
                             .GetConcealmentLinksTowards(parameters.TargetPosition, ownPosition)
                             .Any() && chanceToHitModification > 0)
                {
                    // Concealment is checked only when the cover branch isn't taken, and requires
                    // at least one concealment link from the target position towards the attacker.
                    var flankedValue = CoverHelpers.GetConcealmentFlankedValue(parameters.TargetPosition,
                        parameters.GameworldInstance,
                        ownPosition);
                    var concealmenPenalty =
                        CONCEALMENT_PENALTY * chanceToHitModification * CoverHelpers.GradeFlankingValue(flankedValue);

                    if (concealmenPenalty > 0)
                    {
                        cth -= concealmenPenalty;
                        coverFactor -= concealmenPenalty;
                    }
                }
            }

            // Reports the combined environment effect once: below 1 is a penalty and above 1 a
            // bonus. Range, recoil and hit area don't enter coverFactor.
            if (coverFactor < 1f)
            {
                cthDetailList.Add(new ChanceToHitDetailDataType()
                {
                    Detail = LocalizationManager.Translate("CTH.EnvironmentPenalty"),
                    IsBonus = false
                });     
            }
            else if (coverFactor > 1f)
            {
                cthDetailList.Add(new ChanceToHitDetailDataType()
                {
                    Detail = LocalizationManager.Translate("CTH.EnvironmentBonus"),
                    IsBonus = true
                });     
            }
            #endregion

            // Earlier steps may push cth outside the range; for example, 1.3 becomes 1 and -0.1
            // becomes 0.01, so a hit is never fully ruled out.
            cth = Math.Min(Math.Max(cth, 0.01f), 1f);

            return cth;
        }

        /// <summary>
        /// Returns the entity held in the CurrentSelectedItemComponent, or null when the entity is
        /// null or has no such component.
        /// </summary>
        private Entity GetCurrentSelectedItem(Entity target)
        {
            return target?.TryGetComponent(out CurrentSelectedItemComponent container) == true
                ? container.Entity
                : null;
        }

        /// <summary>
        /// Picks the base stat for the attack type. Firearms depend on the selected weapon's
        /// category, while throwing and melee read their own stats, defaulting to 0.
        /// </summary>
        private float GetInitialCTH(Entity source, StatusValueContainer sourceContainer,
            ResolveCriticalHitQualityCalculation.AttackTypes attackType)
        {
            Entity currentCombatItem = GetCurrentSelectedItem(source);

            switch (attackType)
            {
                case ResolveCriticalHitQualityCalculation.AttackTypes.Firearm:
                    return GetCthFromWeaponClass(sourceContainer, currentCombatItem);
                case ResolveCriticalHitQualityCalculation.AttackTypes.Throwing:
                    return sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_THROW, 0);
                case ResolveCriticalHitQualityCalculation.AttackTypes.Melee:
                    return sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_MELEE, 0);
                default:
                    Logger.Debug.Warning("No attack type set in ChanceToHitCalculation");
                    return 0;
            }
        }

        /// <summary>
        /// Returns CTH_SHOT_COST for single shots when the source has it (the -1 default marks
        /// absence). Otherwise it uses CTH_FIREARMS, replaced by the category stat of the selected
        /// weapon.
        /// </summary>
        private float GetCthFromWeaponClass(StatusValueContainer sourceContainer, Entity weapon)
        {
            var cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_SHOT_COST, -1f);
            if (IsSingleShot && cth >= 0)
                return cth;

            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_FIREARMS, 0);
            if (weapon != null)
            {
                WeaponDefinitionComponent weaponComponent = weapon.GetComponent<WeaponDefinitionComponent>();
                if (weaponComponent != null)
                {
                    // For a listed category, a missing stat gives 0 rather than the CTH_FIREARMS
                    // value; unlisted categories keep the CTH_FIREARMS value.
                    switch (weaponComponent.WeaponType)
                    {
                        case WeaponCategory.PISTOL:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_PISTOL, 0);
                            break;
                        case WeaponCategory.REVOLVER:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_REVOLVER, 0);
                            break;
                        case WeaponCategory.SNIPER:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_SNIPER, 0);
                            break;
                        case WeaponCategory.SMG:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_SUBBGUN, 0);
                            break;
                        case WeaponCategory.SHOTGUN:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_SHOTGUN, 0);
                            break;
                        case WeaponCategory.RIFLE:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_RIFLE, 0);
                            break;
                        case WeaponCategory.MACHINEGUN:
                            cth = sourceContainer.GetByIdOrReturnDefault(StatusValueId.CTH_HEAVY, 0);
                            break;
                    }
                }
            }

            return cth;
        }

        /// <summary>
        /// Forwards the buffered details to the parameters in the order they were collected.
        /// </summary>
        private static void AddFinalChanceToHitDetail(EntityCalculationParameters parameters, List<ChanceToHitDetailDataType> chanceToHitDetailList)
        {
            foreach (var chanceToHitDetail in chanceToHitDetailList)
            {
                parameters.AddChanceToHitDetail(chanceToHitDetail.Detail, chanceToHitDetail.IsBonus);
            }
        }

        private static bool HasStatusEffect(IEnumerable<StatusEffectComponent> statusEffects, int statusEffectId)
        {
            // Matches by Id; an empty sequence yields false.
            return statusEffects.Any(a => a.Id == statusEffectId);
        }

        #endregion
    }
}
