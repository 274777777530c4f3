/*
 * Runs an activity on one ship agent when a start-turn or character-spawn event names an agent
 * whose own core is that ship. The activity's feedback gains a ShipActivityExecutedEffectFeedback
 * with the activity Id and the ship Id.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class ShipStartTurnActivityTrigger : AnActivityTrigger {
        private readonly int mShipId;
        private readonly IEntitySystem mEntitySystem;
        private readonly ulong mActivityId;

        public ShipStartTurnActivityTrigger(IEntitySystem entitySystem, IActivitySystem activitySystem, int shipId, ulong activityId) : base(activityId, entitySystem, activitySystem) {
            mActivityId = activityId;
            mEntitySystem = entitySystem;
            mShipId = shipId;
        }

        public override void CheckTriggerEvent(ITriggerEvent triggerEvent) {
            
            int agentId;
            var startTurnTrigger = triggerEvent as StartTurnTriggerEvent;
            var topAgentSpawnTrigger = triggerEvent as SpawnCharacterTriggerEvent;

            // Both event kinds carry an agent Id; any other event leaves the trigger unchanged.
            if (startTurnTrigger != null) agentId = startTurnTrigger.AgentId;
            else if (topAgentSpawnTrigger != null) agentId = topAgentSpawnTrigger.AgentId;
            else return;

            var agent = mEntitySystem[agentId];
            // The event's agent is resolved through the entity system before its own core is
            // looked up.
            var commandingAgent = agent.GetOwnCore(mEntitySystem);

            // The target is the ship, not the agent from the event: if agent 12's own core has Id
            // 5 and mShipId is 5, the activity runs on agent 5.
            if(commandingAgent.Id == mShipId) {
                TriggerState = RENSAREN.ServerClientCommons.Interfaces.Trigger.TriggerState.Active;
                TargetAgentId = mShipId;
            }
        }

        protected override void AddTriggerSpecificEffectFeedback(IEffectFeedbackBuilder effectFeedbackBuilder, int steppingAgentID, IEffectFeedback effectFeedback) {
            effectFeedbackBuilder.WithGameworldFeedback(new ShipActivityExecutedEffectFeedback((int)mActivityId, effectFeedback, mShipId));
        }
    }
}
