/*
 * Counts a status value on the target down by a step and fires a trigger activity when the value
 * reaches zero or changes sign, optionally resetting it to its start value afterwards. The id,
 * start value, step and activity id are calculation inputs that are evaluated with the stored
 * random number generator each time they are read. The fired activity's visualization is captured
 * while state changes are applied and handed over once by CreateVisualizationItem, which then
 * drops it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class StatusValueCounterCalculationResult : ACalculationResult {
        private readonly ICalculationValue<int> mActivityId;
        private readonly StatusValueCounterCalculation.StatusValueBehaviour mBehaviour;
        /// <summary>
        /// Gains one modification per application and is emptied when the visualization is created.
        /// </summary>
        private readonly ICollection<StatusValueModification> mModification = new List<StatusValueModification>();
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly bool mRepeatable;
        private readonly Entity mSource;
        private readonly ICalculationValue<int> mStatusValue;
        private readonly ICalculationValue<float> mTargetValue;
        private readonly ICalculationValue<float> mValueStep;
        /// <summary>
        /// Set only when the activity fired during an application, and reset to null once the
        /// visualization has been created.
        /// </summary>
        private VisualizationItemCollector mVisualizationItemCollector;

        public StatusValueCounterCalculationResult(
            Entity target, 
            StatusValueCounterCalculation.StatusValueBehaviour behaviour,
            ICalculationValue<int> statusValue, 
            ICalculationValue<float> targetValue, 
            ICalculationValue<float> valueStep, 
            ICalculationValue<int> activityId,
            IRandomNumberGenerator randomNumberGenerator, 
            Entity source,
            bool repeatable) : base(target) {
            mBehaviour = behaviour;
            mStatusValue = statusValue;
            mTargetValue = targetValue;
            mValueStep = valueStep;
            mActivityId = activityId;
            mRandomNumberGenerator = randomNumberGenerator;
            mSource = source;
            mRepeatable = repeatable;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            IStatusValueSystem statusValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
            StatusValueContainer statusValueContainer = entitySystem.GetComponent<StatusValueContainer>(Target);
            // Every input is recalculated on each read, so a random-based input can yield
            // different numbers between reads. For example, the target value is read separately
            // for the add and for the reset.
            int statusValueId = mStatusValue.CalculateValue(mRandomNumberGenerator);

            if (!statusValueContainer.DoesContain(statusValueId)) {
                // For a missing value, AddIfNotExists creates it at the target value and goes on
                // to the decrement, and IgnoreIfNotExists stops here. Any other behaviour goes on
                // to the decrement unchanged.
                switch (mBehaviour) {
                    case StatusValueCounterCalculation.StatusValueBehaviour.AddIfNotExists:
                        statusValueContainer.Add(new StatusValue(statusValueId, mTargetValue.CalculateValue(mRandomNumberGenerator)));
                        break;
                    case StatusValueCounterCalculation.StatusValueBehaviour.IgnoreIfNotExists:
                        return ControlFlowResult.Continue;
                }
            }

            // The step is negated, so a positive step counts down. With a target of 3 and a step
            // of 1 the value goes 3 to 2, 2 to 1 and 1 to 0, and only the third application fires.
            StatusValueModification statusValueModification = statusValueSystem.ApplyDelta(Target, statusValueId, -mValueStep.CalculateValue(mRandomNumberGenerator));
            mModification.Add(statusValueModification);

            // If a status value change goes from positive to negative or vice versa, trigger the target activity
            if (statusValueModification.Value == 0
                || Math.Sign(statusValueModification.Value) != Math.Sign(statusValueModification.OriginalValue)) {
                // A new collector is created on each firing and replaces any earlier one whose
                // queue was not fetched yet.
                mVisualizationItemCollector = new VisualizationItemCollector(gameworldInstance);

                using (mVisualizationItemCollector) {
                    // NullTriggerActivityContext gives the activity no context entries; the stored
                    // source entity is the activity's source and this result's target is its
                    // target.
                    gameworldInstance.ActivitySystem.RunTriggerActivity(mActivityId.CalculateValue(mRandomNumberGenerator), NullTriggerActivityContext.Instance, mSource, Target);
                }

                if (mRepeatable) {
                    // The reset adds the target minus the new value. At 0 with a target of 3 it
                    // adds 3, and at -1 it adds 4, so the counter restarts exactly at the target.
                    statusValueSystem.ApplyDelta(Target, statusValueId, mTargetValue.CalculateValue(mRandomNumberGenerator) - statusValueModification.Value);
                }
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            VisualizationQueue visualizationQueue = new VisualizationQueue("");
            mModification.Clear();

            // Queue the next activity that was triggered if the target status value reached its target value
            if (mVisualizationItemCollector != null) {
                // Only the fired activity's visualization is queued; the decrement itself adds
                // nothing to the queue.
                visualizationQueue.Then(mVisualizationItemCollector.FetchVisualizationQueue());
            }

            mVisualizationItemCollector = null;

            return visualizationQueue;
        }
    }
}
