/*
 * Spawns one agent for one player when its trigger fires, with subclasses filling in the
 * spawn-specific steps. Execute builds the agent through the agent factory, then calls the
 * subclass hooks in a fixed order: AddAgentToSimulation first, then the extra triggers from
 * GetTriggers, and InvokeSpawnAgentVisualization last. Between the first two it registers a
 * despawn trigger keyed to the new agent's death event, so each spawned agent has a trigger
 * waiting for its death. The player, spawn info and modifiers are fixed at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger {
    public abstract class ASpawnTrigger : AOneShotTrigger {
        private readonly IAgentFactory mAgentFactory;
        private readonly IGameworldController mGameworldController;
        private readonly ulong mPlayerID;
        private readonly SpawnInfo mSpawnInfo;
        private readonly List<IAgentSpawnModifier> mSpawnModifiers;

        public ASpawnTrigger(IAgentFactory agentFactory, ITriggerEvent triggerEvent, IGameworldController gameworldController, ulong playerID, SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers) : base(triggerEvent) {
            mAgentFactory = agentFactory;
            mGameworldController = gameworldController;
            mPlayerID = playerID;
            mSpawnInfo = spawnInfo;
            // ToList copies the modifiers once, so later changes to the caller's sequence do not
            // reach the agent factory.
            mSpawnModifiers = spawnModifiers.ToList();
        }

        /// <summary>
        /// Sealed so that every spawn trigger reports the Mission scope and no subclass can
        /// override it.
        /// </summary>
        public sealed override ITriggerScope Scope {
            get {
                return TriggerScope.Mission;
            }
        }

        protected sealed override void Execute(Timeslice result) {
            // The player must already be registered with the controller under mPlayerID when the
            // trigger fires, since the agent is built for that player.
            var player = mGameworldController.Players[mPlayerID];
            var agent = mAgentFactory.CreateAgent(player, mSpawnInfo, mSpawnModifiers, mGameworldController.Gameworld);
            AddAgentToSimulation(mGameworldController.Simulation, agent, mGameworldController.Gameworld.EntitySystem, mSpawnInfo);
            // The despawn trigger listens for an AgentDeathTriggerEvent carrying this agent's Id,
            // so it can only be created after the factory has produced the agent.
            mGameworldController.AddTrigger(
                mGameworldController.Gameworld.TriggerFactory.CreateDespawnTrigger(
                    new AgentDeathTriggerEvent(agent.Id),
                    agent,
                    TriggerScope.Mission));
            // GetTriggers may be a lazy iterator; Apply enumerates it here and hands each trigger
            // to AddTrigger.
            GetTriggers(mGameworldController.Gameworld.TriggerFactory, agent).Apply(mGameworldController.AddTrigger);
            InvokeSpawnAgentVisualization(player, agent, mGameworldController.Gameworld.GameworldPresentationSystem, mGameworldController.Gameworld.MapRepresentation, mGameworldController.FeedbackFactory, mSpawnInfo);
        }

        public abstract void InvokeSpawnAgentVisualization(Interfaces.Gameworld.Players.IPlayer player, Agent agent, IGameworldPresentationSystem gameworldPresentationSystem, IMapRepresentation mapRepresentation, IFeedbackFactory feedbackFactory, SpawnInfo spawnInfo);

        public abstract void AddAgentToSimulation(ITurnbasedSimulation simulation, Agent agent, IEntitySystem entitySystem, SpawnInfo spawnInfo);
        public abstract IEnumerable<ITrigger> GetTriggers(ITriggerFactory triggerFactory, Agent agent);
    }
}
