/*
 * Waits for one agent's death, then runs one activity from that agent toward its enemy core and
 * returns the effect feedback as a single timeslice. CheckTriggerEvent sets the state to Active
 * when a matching death event arrives. Consume runs the activity and marks the trigger Spent,
 * after which later events are ignored.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Trigger
{
    public class AgentDiedDistributeAetherActivityTrigger : ITrigger
    {
        private readonly ulong mActivityId;
        private readonly IEntitySystem mEntitySystem;
        private readonly IActivitySystem mActivitySystem;

        public Agent Agent
        {
            get; private set;
        }

        public AgentDiedDistributeAetherActivityTrigger(ulong activityId, IEntitySystem entitySystem, IActivitySystem activitySystem, Agent agent)
        {
            mActivityId = activityId;
            mEntitySystem = entitySystem;
            mActivitySystem = activitySystem;

            Agent = agent;
        }

        public Timeslice Consume()
        {
            // The enemy core is looked up when the trigger is consumed, not when it is
            // constructed.
            var enemyCore = Agent.GetEnemyCore(mEntitySystem);

            var activationEvent = mActivitySystem.RunActivity(mActivityId, Agent, enemyCore);

            var builder = new SingleTimesliceEffectFeedbackBuilder();
            builder.AppendEffectFeedback(activationEvent.EffectFeedback);

            // Once Spent, the guard in CheckTriggerEvent stops any later death event from
            // reactivating the trigger.
            this.TriggerState = TriggerState.Spent;

            return builder.BuildTimeslice();
        }

        public void CheckTriggerEvent(ITriggerEvent @event)
        {
            if (this.TriggerState == TriggerState.Spent)
                return;

            var agentDeathEvent = @event as AgentDeathTriggerEvent;

            if (agentDeathEvent == null)
                return;

            // Only the death of the agent given to the constructor activates the trigger. Events
            // of other types or for other agents leave the state unchanged.
            if (agentDeathEvent.AgentId == this.Agent.Id)
                TriggerState = TriggerState.Active;
        }

        public TriggerState TriggerState
        {
            get; set;
        }

        public ITriggerScope Scope
        {
            get { return TriggerScope.Gamelogic; }
        }
    }
}
