/*
 * Base for triggers that run one activity on an agent and then wait to be armed again. A
 * subclass's CheckTriggerEvent sets TriggerState to Active and fills TargetAgentId. Consume then
 * runs the activity on that agent, wraps its effect feedback in a single timeslice and resets the
 * trigger to Ready with no target.
 */
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Trigger {
    public abstract class AnActivityTrigger : ITrigger {
        private readonly ulong mActivityId;
        private readonly IEntitySystem mEntitySystem;
        private readonly IActivitySystem mActivitySystem;

        public TriggerState TriggerState { get; set; }
        /// <summary>
        /// Null while the trigger is not armed; Consume requires a value.
        /// </summary>
        protected int? TargetAgentId { get; set; }

        protected AnActivityTrigger(ulong activityId, IEntitySystem entitySystem, IActivitySystem activitySystem) {
            mActivityId = activityId;
            mEntitySystem = entitySystem;
            mActivitySystem = activitySystem;
        }

        public virtual Timeslice Consume() {
            if(!TargetAgentId.HasValue) throw new System.InvalidOperationException("Cannot apply AnActivityTrigger without a target");
            Agent owner = mEntitySystem[TargetAgentId.Value];
            // The same agent is passed for both agent arguments of RunActivity.
            var result = mActivitySystem.RunActivity(mActivityId, owner, owner);

            var timeslice = new SingleTimesliceEffectFeedbackBuilder();
            timeslice.AppendEffectFeedback(result.EffectFeedback);
            // Called before ReadyTrigger, because ReadyTrigger clears TargetAgentId and reading
            // .Value afterwards would throw.
            AddTriggerSpecificEffectFeedback(timeslice, TargetAgentId.Value, result.EffectFeedback);

            ReadyTrigger();

            return timeslice.BuildTimeslice();
        }

        private void ReadyTrigger() {
            TriggerState = TriggerState.Ready;
            TargetAgentId = null;
        }

        /// <summary>
        /// Hook for subclasses to append their own feedback; empty by default.
        /// </summary>
        protected virtual void AddTriggerSpecificEffectFeedback(IEffectFeedbackBuilder effectFeedbackBuilder, int steppingAgentID, IEffectFeedback effectFeedback) {}

        public ITriggerScope Scope {
            get {
                return TriggerScope.Gamelogic;
            }
        }

        public abstract void CheckTriggerEvent(ITriggerEvent triggerEvent);
    }
}
