/*
 * Runs an activity on one fixed agent each time that agent's turn starts, until the agent dies.
 * The agent Id is set at construction, and the activity and its feedback come from
 * AnActivityTrigger.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class AgentStartTurnActivityTrigger : AnActivityTrigger {
        private readonly int mAgentId;

        public AgentStartTurnActivityTrigger(IEntitySystem entitySystem, IActivitySystem activitySystem, int agentId, ulong activityId) : base(activityId, entitySystem, activitySystem) {
            mAgentId = agentId;
        }

        public override void CheckTriggerEvent(ITriggerEvent triggerEvent) {
            // A death event for this agent marks the trigger Spent and stops here; every other
            // event falls through to the start-turn check.
            if(CheckIfAgentDeathTrigger(triggerEvent)) return;
            CheckIfStartTurnTrigger(triggerEvent);
        }

        private void CheckIfStartTurnTrigger(ITriggerEvent triggerEvent) {
            var startTurnTrigger = triggerEvent as StartTurnTriggerEvent;
            if(startTurnTrigger == null) return;
            // Only this agent's own turn arms the trigger, and the target is always the watched
            // agent itself.
            if(startTurnTrigger.AgentId == mAgentId) {
                TriggerState = RENSAREN.ServerClientCommons.Interfaces.Trigger.TriggerState.Active;
                TargetAgentId = mAgentId;
            }
        }

        private bool CheckIfAgentDeathTrigger(ITriggerEvent triggerEvent) {
            var agentDeathTrigger = triggerEvent as AgentDeathTriggerEvent;
            if (agentDeathTrigger != null && agentDeathTrigger.AgentId == mAgentId) {
                TriggerState = RENSAREN.ServerClientCommons.Interfaces.Trigger.TriggerState.Spent;
                return true;
            }
            return false;
        }
    }
}
