/*
 * Wears down the executing entity's durability and reports when its durability state changes.
 * DurabilityCalculation builds one DurabilityCalculationResult per entity when an executing entity
 * is set. During logic-state application the result raises the malfunction escalation chance,
 * deducts a clamped loss, then may escalate the malfunction affliction. If the durability state id
 * differs afterwards and is now the jammed state, it queues audio, a bark, floating text and a
 * break result.
 */
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Text;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DurabilityCalculation : ASharedEntityCalculation {
        [UsedImplicitly]
        public DurabilityCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters paramters, Entity entity) {
            // Every step works on the executing entity, so without one no result is produced.
            if (paramters.ExecutingEntity == null) {
                return null;
            }

            return new DurabilityCalculationResult(entity, paramters, paramters.RandomNumberGenerator);
        }
    }

    public class DurabilityCalculationResult : ACalculationResult {
        /// <summary>
        /// Ids compared against state, affliction and status-value ids and the weapon type.
        /// </summary>
        private const int WeaponJammedStateId = 1441920;
        private const int MalfunctionAfflictionId = 1507341;
        private const int DurabilityStatusValueId = 262254;
        private const int DurabilityLossStatusValueId = 262255;
        private const int DurabilityEscalationStatusValueId = 262256;
        private const int MalfunctionEscalationChanceStatusValueId = 262265;
        private const int DurabilityLossRangedModifierStatusValueId = 458763;
        private const int RangedWeaponType = 2818049;

        /// <summary>
        /// Entity whose status values and durability state change; mSource gets the jam sound and
        /// supplies the ranged modifier, while Target gets bark, text and break.
        /// </summary>
        private readonly Entity mExecutingEntity;
        private readonly Entity mSource;
        private IRandomNumberGenerator mRng;

        public DurabilityCalculationResult(Entity target, ICalculationParameters parameters,
            IRandomNumberGenerator rng) : base(target) {
            mSource = parameters.Source;
            mExecutingEntity = parameters.ExecutingEntity;
            mRng = rng;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance) {
            var result = new LogicStateResult {
                Result = ControlFlowResult.Continue
            };

            var hasDurabilityState = mExecutingEntity.HasComponent<DurabilityStateComponent>();
            if (!hasDurabilityState) {
                return result;
            }

            var hasChanged = CheckDurability(gameworldInstance);
            if (hasChanged) {
                result = OnStateChanged(result);
            }

            return result;
        }

        private LogicStateResult OnStateChanged(LogicStateResult result) {
            var durabilityStateComponent = mExecutingEntity.GetComponent<DurabilityStateComponent>();

            // Only a change into the jammed state adds effects; any other change returns the
            // result untouched. Results are queued in order: sound on the source, then bark,
            // floating text and break on the target.
            if (durabilityStateComponent.CurrentState.Id == WeaponJammedStateId) {
                result.AddQueued(new TriggerAudioGameobjectEventCalcualtionResult(mSource,
                    new List<AudioGameobjectEvent> {
                        AudioParameters.play_jamming
                    }));

                // Show dialogue bubble
                result.AddQueued(new BarkCalculationResult(Target, "[level]/MercGenerics/Attack/WeaponJammed", false,
                    SkillConstants.BarkChances.WeaponJammed));

                // Show floating text
                var stringBuilder = new StringBuilder(LocalizationManager.Translate
                    (durabilityStateComponent.CurrentState.Name));
                const string messageStyle = "Damage";
                result.AddQueued(new FloatingTextCalculationResult(Target, stringBuilder.ToString(), messageStyle,
                    false));

                result.AddQueued(new BreakCalculationResult(Target));
            }

            return result;
        }

        /// <summary>
        /// Returns false without side effects when the container, the durability component or the
        /// durability status value is missing.
        /// </summary>
        public bool CheckDurability(IGameworldInstance gameworldInstance) {
            if (!mExecutingEntity.TryGetComponent(out StatusValueContainer container)
                || !mExecutingEntity.TryGetComponent(out DurabilityStateComponent durabilityComponent)
                || !container.DoesContain(DurabilityStatusValueId)) {
                return false;
            }

            // Order matters: the chance grows before the roll, and the loss is deducted before
            // TryEscalateMalfunction reads durability, so dropping to 0 or less escalates without
            // a roll. Only state ids are compared.
            int oldDurabilityStateId = durabilityComponent.CurrentState.Id;
            AddModificationToEscalactionChance(gameworldInstance, container);
            DeductDurability(gameworldInstance, container);
            TryEscalateMalfunction(gameworldInstance.AfflictionSystem, container);

            return durabilityComponent.CurrentState.Id != oldDurabilityStateId;
        }


        private void AddModificationToEscalactionChance(IGameworldInstance gameworld, StatusValueContainer container) {
            // Only while the malfunction affliction is present: an escalation value of 0.05
            // applied as a delta to a chance of 0.10 gives 0.15; a missing value adds 0.
            if (gameworld.AfflictionSystem.GetById(mExecutingEntity, MalfunctionAfflictionId) != null) {
                var escalationModification = container.GetByIdOrReturnDefault(DurabilityEscalationStatusValueId, 0);
                gameworld.MetaSystemsContext.StatusValueSystem.ApplyDelta(mExecutingEntity,
                    MalfunctionEscalationChanceStatusValueId, escalationModification);
            }
        }

        /// <summary>
        /// Only a ranged weapon definition on the executing entity adds a modifier, read from
        /// mSource's status values rather than the weapon's; otherwise 0.
        /// </summary>
        private float GetDurabilityModifierFromWeapon() {
            float modification = 0;
            if (mExecutingEntity.TryGetComponent(out WeaponDefinitionComponent component)) {
                int type = component.WeaponType;
                if (type == RangedWeaponType) {
                    modification = mSource.GetStatusValueOrDefault(DurabilityLossRangedModifierStatusValueId, 0);
                }
            }

            return modification;
        }

        private void DeductDurability(IGameworldInstance gameworldInstance, StatusValueContainer container) {
            // The loss is subtracted and clamped to at least 0, so this step never raises
            // durability.
            float actualLoss = CalcDurabilityLoss(container);
            gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(mExecutingEntity,
                DurabilityStatusValueId, -actualLoss);
        }

        private float CalcDurabilityLoss(StatusValueContainer container) {
            float durabilityLoss = container.GetByIdOrReturnDefault(DurabilityLossStatusValueId, 0)
                                   + GetDurabilityModifierFromWeapon();

            // A loss of 0.8 plus a ranged modifier of 0.5 gives 1.3, clamped to 1; a negative sum
            // becomes 0.
            durabilityLoss = MathExtensions.Clamp(durabilityLoss, 0, 1f);

            return durabilityLoss;
        }

        private bool DoesEscalate(float chance) {
            // A chance of 0.25 escalates when the draw is below 0.25.
            return mRng.GetRandomDouble() < chance;
        }

        private void TryEscalateMalfunction(IAfflictionSystem afflictionSystem, StatusValueContainer container) {
            AfflictionStateComponent malfunctionAffliction =
                afflictionSystem.GetById(mExecutingEntity, MalfunctionAfflictionId);
            // Without the affliction nothing escalates. Durability at or below 0 escalates every
            // time without a random draw; otherwise one draw decides.
            if (malfunctionAffliction != null) {
                var durability = container.GetByIdOrReturnDefault(DurabilityStatusValueId, 0);
                if (durability <= 0) {
                    afflictionSystem.EscalateToNextState(mExecutingEntity, malfunctionAffliction);
                } else {
                    var chance = container.GetByIdOrReturnDefault(MalfunctionEscalationChanceStatusValueId,
                        0);

                    if (DoesEscalate(chance)) {
                        afflictionSystem.EscalateToNextState(mExecutingEntity, malfunctionAffliction);
                    }
                }
            }
        }
    }
}
