/*
 * Keeps agents' LiveStateComponents in step with gamelogic health and raises death triggers. Both
 * passes visit each entity that has a LiveStateComponent. UpdateLiveStateComponents copies
 * CurrentHealth from the entity's EntitySystemToGamelogicBridgeComponent. UpdateDeathTriggers
 * sends an AgentDeathTriggerEvent to the trigger system for each agent whose component reports a
 * death.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AgentHealthObserver : IAgentHealthObserver
    {
        private readonly IEntitySystem mEntitySystem;
        private readonly ITriggerSystem mTriggerSystem;

        public AgentHealthObserver(IEntitySystem entitySystem, ITriggerSystem triggerSystem)
        {
            mEntitySystem = entitySystem;
            mTriggerSystem = triggerSystem;
        }

        public void UpdateLiveStateComponents()
        {
            mEntitySystem.ForEachComponent<LiveStateComponent>(UpdateLiveStateComponent);
        }

        private void UpdateLiveStateComponent(Agent agent, LiveStateComponent component)
        {
            var bridge = mEntitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(agent);
            var liveStateComponent = mEntitySystem.GetComponent<LiveStateComponent>(agent);
            // The component is fetched again from the entity system rather than taken from the
            // callback argument. It is then fed the bridge's current health.
            liveStateComponent.Update(bridge.CurrentHealth);
        }

        public void UpdateDeathTriggers()
        {
            mEntitySystem.ForEachComponent<LiveStateComponent>(CheckForDeath);
        }

        private void CheckForDeath(Agent agent, LiveStateComponent component)
        {
            // Agents that DidAgentDie reports false for cause no trigger update. The event carries
            // only the agent id.
            if (component.DidAgentDie())
                mTriggerSystem.UpdateTrigger(new AgentDeathTriggerEvent(agent.Id));
        }
    }
}
