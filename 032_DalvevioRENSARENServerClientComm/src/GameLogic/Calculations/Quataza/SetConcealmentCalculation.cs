/*
 * Sets an entity's concealment flags and then refreshes its detection. The calculation emits two
 * results for each entity: the concealment change, then an entity detection update. When applied,
 * the concealment result writes both flags to a ConcealmentComponent, clears its pending ability
 * change, and switches off a PassiveConcealmentComponent. Each of those steps runs only if the
 * entity has that component.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetConcealmentCalculation : ASharedEntityCalculation
    {
        #region Properties

        /// <summary>
        /// Copied into every result this instance generates, together with TemporarilyDisabled.
        /// </summary>
        public bool HasConcealmentAbility { get; set; }
        public bool TemporarilyDisabled { get; set; }

        #endregion

        #region Construction

        [UsedImplicitly]
        public SetConcealmentCalculation()
        {
        }

        #endregion

        #region Methods

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            // The detection update comes after the concealment change in the array, so when
            // results are applied in order, detection is recomputed with the new flags.
            return new ICalculationResult[]
                   {
                       new SetConcealmentCalculationResult(entity, HasConcealmentAbility, TemporarilyDisabled), 
                       new UpdateEntityDetectionCalculationResult(entity)
                   };
        }

        #endregion
    }

    public class SetConcealmentCalculationResult : ACalculationResult
    {
        #region Fields

        private readonly bool mHasConcealmentAbility;
        private readonly bool mTemporarilyDisabled;

        #endregion

        #region Construction

        public SetConcealmentCalculationResult(Entity target, bool hasConcealmentAbility, bool temporarilyDisabled)
            : base(target)
        {
            mHasConcealmentAbility = hasConcealmentAbility;
            mTemporarilyDisabled = temporarilyDisabled;
        }

        #endregion

        #region Overrides of ACalculationResult

        /// <summary>
        /// Each component is handled on its own: an entity with neither is left untouched, and one
        /// with only the passive component still has it reset.
        /// </summary>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            ConcealmentComponent concealmentComponent;
            if (Target.TryGetComponent(out concealmentComponent))
            {
                concealmentComponent.HasConcealmentAbility = mHasConcealmentAbility;
                concealmentComponent.TemporarilyDisabled = mTemporarilyDisabled;
                // Clearing the pending change leaves the two values just written as the
                // component's current state.
                concealmentComponent.HasConcealmentAbilityChange = null;
            }

            PassiveConcealmentComponent passiveConcealmentComponent;
            if (Target.TryGetComponent(out passiveConcealmentComponent))
            {
                // Passive concealment is switched off for the target whatever the new flags are.
                passiveConcealmentComponent.SetConcealment(Target, false);
            }

            // Always continues, including when neither component was present.
            return LogicStateResult.Continue;
        }

        #endregion
    }
}
