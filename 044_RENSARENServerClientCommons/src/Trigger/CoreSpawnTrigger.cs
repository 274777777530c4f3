/*
 * Spawns a core agent through the base spawn flow. Unlike CharacterSpawnTrigger, it adds the agent
 * to the simulation without a turn slot, attaches no position component and uses no grid cell
 * assigner. Its visualization event holds the agent, player, world position, view direction and an
 * empty effect feedback, but no character data. The only extra trigger is a ship start-turn
 * trigger.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class CoreSpawnTrigger : ASpawnTrigger {
        public CoreSpawnTrigger(IAgentFactory agentFactory, ITriggerEvent triggerEvent, IGameworldController gameworldController, ulong playerID, SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers) : base(agentFactory, triggerEvent, gameworldController, playerID, spawnInfo, spawnModifiers) {}

        private IEffectFeedback GetEffectFeedback() {
            // Built with nothing appended, giving the empty effect feedback used by the spawn
            // event.
            var effectFeedback = new EffectFeedbackBuilder();
            return effectFeedback.Build();
        }

        public override void InvokeSpawnAgentVisualization(Interfaces.Gameworld.Players.IPlayer player, Agent agent, IGameworldPresentationSystem gameworldPresentationSystem, IMapRepresentation mapRepresentation, IFeedbackFactory feedbackFactory, SpawnInfo spawnInfo) {
            // The world position is taken from the map representation for the spawn point, and the
            // view direction is converted to a 2D vector.
            CoreSpawnVisualizationEvent spawnVisualizationEvent = feedbackFactory.CoreSpawnVisualizationEventBuilder.WithAgent(agent).WithPlayer(player)
            .WithWorldPosition(mapRepresentation.GetWorldPosition(spawnInfo.SpawnPoint)).WithViewDirection(spawnInfo.ViewDirection.ToVector2D())
            .WithEffectFeedback(GetEffectFeedback()).Build();
            gameworldPresentationSystem.SpawnCore(spawnVisualizationEvent);
        }

        public override void AddAgentToSimulation(ITurnbasedSimulation simulation, Agent agent, IEntitySystem entitySystem, SpawnInfo spawnInfo) {
            // No slot is passed, so placement in the turn order is left to the simulation.
            simulation.AddAgent(agent);
        }

        public override IEnumerable<ITrigger> GetTriggers(ITriggerFactory triggerFactory, Agent agent) {
            yield return (triggerFactory.CreateShipStartTurnTrigger(agent));
        }
    }
}
