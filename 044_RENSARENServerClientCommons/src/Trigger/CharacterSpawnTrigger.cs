/*
 * Spawns a character agent into a predefined turn slot. On top of the base spawn flow, it places
 * the agent in the simulation at mPredefinedSlot, gives it a position component from the spawn
 * info and registers it with the grid cell assigner. It then adds a trigger for aether
 * distribution on death and a start-turn trigger. The visualization event carries the player's
 * character and skin data for the spawned template, along with the turn slot, and is marked as an
 * initial spawn.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class CharacterSpawnTrigger : ASpawnTrigger {
        private readonly IAgentGridCellAssigner mGridCellAssigner;
        private readonly ITurnSlotContext mTurnSlotContext;
        private readonly int mPredefinedSlot;

        public CharacterSpawnTrigger(IAgentFactory agentFactory, ITriggerEvent triggerEvent, IGameworldController gameworldController, IAgentGridCellAssigner gridCellAssigner, ulong playerID, SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers, ITurnSlotContext turnSlotContext, int predefinedSlot) : base(agentFactory, triggerEvent, gameworldController, playerID, spawnInfo, spawnModifiers) {
            mGridCellAssigner = gridCellAssigner;
            mTurnSlotContext = turnSlotContext;
            mPredefinedSlot = predefinedSlot;
        }

        public override void InvokeSpawnAgentVisualization(Interfaces.Gameworld.Players.IPlayer player, Agent agent, IGameworldPresentationSystem gameworldPresentationSystem, IMapRepresentation mapRepresentation, IFeedbackFactory feedbackFactory, SpawnInfo spawnInfo) {
            // Looks up the character by the template Id in the spawn info; its data and skin data
            // go into the visualization event.
            var character = player[spawnInfo.TemplateID];
            CharacterSpawnVisualizationEvent spawnVisualizationEvent = feedbackFactory.CharacterSpawnVisualizationEventBuilder.WithAgent(agent).WithPlayer(player)
            .WithWorldPosition(mapRepresentation.GetWorldPosition(spawnInfo.SpawnPoint)).WithViewDirection(spawnInfo.ViewDirection.ToVector2D()).WithEffectFeedback(GetEffectFeedback()).WithCharacterData(character.Data).WithSkinData(character.SkinData)
            .WithTurnSlotContext(mTurnSlotContext).WithTurnSlot(mPredefinedSlot).AsInitialSpawn().Build();
            gameworldPresentationSystem.SpawnCharacter(spawnVisualizationEvent);
        }

        public override void AddAgentToSimulation(ITurnbasedSimulation simulation, Agent agent, IEntitySystem entitySystem, SpawnInfo spawnInfo) {
            // The agent takes the turn slot given at construction, the same slot that is reported
            // to the visualization.
            simulation.AddAgent(agent, mPredefinedSlot);
            // Position and facing come from the spawn info, and the position component is attached
            // before the grid cell assigner receives the agent.
            entitySystem.AddComponent(agent, new PositionComponent(spawnInfo.SpawnPoint, spawnInfo.ViewDirection));
            mGridCellAssigner.AddAgent(agent);
        }

        public override IEnumerable<ITrigger> GetTriggers(ITriggerFactory triggerFactory, Agent agent) {
            // Both triggers are produced lazily, only when the caller enumerates this sequence.
            yield return (triggerFactory.CreateAgentDiedDistributeAetherTrigger(agent));
            yield return (triggerFactory.CreateStartTurnTrigger(agent));
        }

        private IEffectFeedback GetEffectFeedback() {
            // Nothing is appended, so the spawn event carries an empty effect feedback.
            var effectFeedback = new EffectFeedbackBuilder();
            return effectFeedback.Build();
        }
    }
}
