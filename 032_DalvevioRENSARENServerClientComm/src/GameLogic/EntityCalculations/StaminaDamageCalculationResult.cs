/*
 * Applies random stamina damage to a target, turning damage beyond its current stamina into at
 * most one point of health damage, and then queues follow-up results. ApplyLogicStateChanges first
 * runs the state change, which records the health modification, the excess and the target's
 * maximum stamina in fields; QueueResults then reads those fields to decide on a LowSta awareness
 * change and a death roll. QueueResults therefore depends on the state change having run first.
 */
using System;
using StatusValueIds = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AgentStatusValues;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Math;
using Math = System.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    #region Usings

    #endregion

    public class StaminaDamageCalculationResult : ACalculationResult
    {
        #region Constants

        /// <summary>
        /// Fraction of maximum stamina below which the LowSta awareness state is entered; with a
        /// maximum of 20 the cutoff is 6.
        /// </summary>
        private const float LOWSTA_THRESHOLD = 0.3f;

        #endregion

        #region Members

        private readonly Entity mExecutingEntity;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly Entity mSource;
        private readonly int mStaminaDamageMaximum;
        private readonly int mStaminaDamageMinimum;
        private readonly Entity mTarget;
        private readonly IntVector2D mTargetPosition;

        #endregion

        #region Fields

        /// <summary>
        /// These fields are written by ApplySingleStateChange and read afterwards by QueueResults.
        /// </summary>
        private float mExcessStaminaDamage;
        private IGameworldInstance mGameworldInstance;
        private StatusValueModification mHealthModification;
        private StatusValueModification mStaminaModification;
        private float mTargetMaxStamina;

        #endregion

        #region Constructors and Destructors

        public StaminaDamageCalculationResult(
            IntVector2D targetPosition,
            Entity target,
            Entity source,
            Entity executingEntity,
            IRandomNumberGenerator randomNumberGenerator,
            int StaminaDamageMinimum,
            int StaminaDamageMaximum) : base(target)
        {
            mTargetPosition = targetPosition;
            mTarget = target;
            mSource = source;
            mExecutingEntity = executingEntity;
            mRandomNumberGenerator = randomNumberGenerator;
            mStaminaDamageMinimum = StaminaDamageMinimum;
            mStaminaDamageMaximum = StaminaDamageMaximum;
        }

        #endregion

        #region Public Methods and Operators

        public override ControlFlowResult ApplySingleStateChange(
            EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            var metaSystemsContext = gameworldInstance.MetaSystemsContext;
			var statusValueSystem = metaSystemsContext.StatusValueSystem;

            var targetStatusValues = mTarget.GetComponent<StatusValueContainer>();

            mGameworldInstance = gameworldInstance;

            // Draws a whole number from minimum to maximum: with 2 and 5 the length is 3, a roll
            // times 4 floors to 0 through 3, Min caps it at 3, and the damage ends up between 2
            // and 5.
            var staminaDamageIntervalLength = mStaminaDamageMaximum - mStaminaDamageMinimum;
            var staminaDamageIntervalPart =
                Convert.ToSingle(
                    Math.Min(
                        Math.Floor(mRandomNumberGenerator.GetRandomDouble() * (staminaDamageIntervalLength + 1)),
                        staminaDamageIntervalLength));
            var staminaDamage = mStaminaDamageMinimum + staminaDamageIntervalPart;

            // apply excess stamina damage as health damage
            var targetCurrentStamina = targetStatusValues.GetByIdOrReturnDefault(StatusValueIds.Stamina);
            // Damage above current stamina becomes excess, truncated to a whole number: 5 damage
            // against 3 stamina gives an excess of 2, leaving 3 to take from stamina.
            mExcessStaminaDamage = (int) Math.Max(0f, staminaDamage - targetCurrentStamina);
            staminaDamage -= mExcessStaminaDamage;

            mStaminaModification = statusValueSystem.ApplyDelta(
                mTarget,
                StatusValueIds.Stamina,
                -staminaDamage);
            // Health loss from overflow is capped at 1 however large the excess, so the example
            // above costs 1 health, not 2.
            mExcessStaminaDamage = Math.Min(mExcessStaminaDamage, 1f);
            mHealthModification = statusValueSystem.ApplyDelta(
                mTarget,
                StatusValueIds.Health,
                -mExcessStaminaDamage);

            // The maximum is read here for QueueResults' LowSta threshold check.
            var staValue = targetStatusValues.GetById(StatusValueIds.Stamina);
            mTargetMaxStamina = staValue.MaxValue;

            return ControlFlowResult.Continue;
        }

        /// <summary>
        /// Object initializer order makes ApplySingleStateChange fill the fields before
        /// QueueResults runs.
        /// </summary>
        public override LogicStateResult ApplyLogicStateChanges(
			EntitySystem entitySystem,
			IGameworldInstance gameworldInstance)
		{
			var result = new LogicStateResult
			{
				Result = this.ApplySingleStateChange(entitySystem, gameworldInstance),
				QueuedResults = this.QueueResults()
			};

			return result;
		}

        #endregion

        #region Methods

        private List<ICalculationResult> QueueResults()
        {
            var results = new List<ICalculationResult>();
            AwarenessStateComponent awarenessStateComponent;

            // Moves the target into the LowSta awareness state when stamina drops below the
            // threshold, unless it is already there.
            var targetStamina = this.mTarget.GetComponent<StatusValueContainer>()
                .GetByIdOrReturnDefault(StatusValueIds.Stamina);
            // Stamina is read again after the deduction; no state change is queued when the target
            // has no AwarenessStateComponent or is already in LowSta.
            if (targetStamina < LOWSTA_THRESHOLD * this.mTargetMaxStamina
                && this.mTarget.TryGetComponent(out awarenessStateComponent)
                && awarenessStateComponent.CurrentState.Id != StateIds.LowSta)
            {
                results.Add(
                    new ChangeStateCalculationResult(
                        this.mTarget,
                        awarenessStateComponent,
                        StateIds.LowSta));
            }

            HealthStateComponent healthStateComponent;

            // A death roll is queued only when there was excess damage, the health modification
            // reports a Value of 0, and the target has a HealthStateComponent.
            if (this.mHealthModification != null
                && this.mHealthModification.Value == 0
                && this.mExcessStaminaDamage > 0
                && this.mTarget.TryGetComponent(out healthStateComponent))
            {
                // The death roll reuses this result's random number generator.
                results.Add(new DeathDoorCalculationResult(this.mTarget, this.mRandomNumberGenerator));
            }

            return results;
        }

        #endregion
    }
}
