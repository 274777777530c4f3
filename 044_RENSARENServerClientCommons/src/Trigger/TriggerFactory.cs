/*
 * Builds the gameworld's triggers, each with the shared services it needs. The constructor gathers
 * those services once. Each Create method passes them, together with its call arguments, to the
 * matching trigger type. CreateTileTrigger is also called from TileEffectSpawnTrigger. The tile
 * trigger that call creates is what lets the spawned tile react once it is on the map.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerFactory : ITriggerFactory
    {
        private readonly IGameworldController mGameworldController;
        private readonly IEntitySystem mEntitySystem;
        /// <summary>
        /// Built inside this class from the agent data, unlike the character agent factory, which
        /// the caller supplies. It is used only for core spawn triggers.
        /// </summary>
        private readonly AnAgentFactory mCoreAgentFactory;
        private readonly IAgentFactory mCharacterAgentFactory;
        private readonly IAgentGridCellAssigner mAgentGridCellAssigner;
        /// <summary>
        /// Used after construction only by CreateShipStartTurnTrigger, to look up agent templates.
        /// </summary>
        private IAgentData mAgentData;

        public TriggerFactory(IAgentData agentData, IGameworldController gameworldController, IAgentFactory characterAgentFactory, IAgentGridCellAssigner agentGridCellAssigner)
        {
            mAgentData = agentData;
            mGameworldController = gameworldController;
            // The entity system is read from the controller's gameworld once, here. The activity
            // system, by contrast, is fetched from the controller again on every Create call that
            // needs it.
            mEntitySystem = gameworldController.Gameworld.EntitySystem;
            mCoreAgentFactory = new CoreAgentFactory(agentData);
            mCharacterAgentFactory = characterAgentFactory;
            mAgentGridCellAssigner = agentGridCellAssigner;
        }

        /// <summary>
        /// Character spawns use the supplied character agent factory and the grid cell assigner,
        /// and they carry a turn slot context and index. Core spawns, below, need neither.
        /// </summary>
        public ITrigger CreateCharacterSpawnTrigger(ITriggerEvent triggerEvent, ulong playerID,
            SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers,
            ITurnSlotContext turnSlotContext, int turnSlotIndex)
        {
            return new CharacterSpawnTrigger(mCharacterAgentFactory,
                triggerEvent, mGameworldController,
                mAgentGridCellAssigner, playerID, spawnInfo, spawnModifiers,
                turnSlotContext, turnSlotIndex);
        }

        public ITrigger CreateCoreSpawnTrigger(ITriggerEvent triggerEvent, ulong playerID,
            SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers)
        {

            return new CoreSpawnTrigger(mCoreAgentFactory, triggerEvent, mGameworldController, playerID, spawnInfo,
                spawnModifiers);
        }

        /// <summary>
        /// The caller chooses the despawn trigger's scope, which decides which consume calls on the
        /// trigger system will pick it up.
        /// </summary>
        public ITrigger CreateDespawnTrigger(ITriggerEvent triggerEvent, Interfaces.Gameworld.Agent agent, ITriggerScope triggerScope)
        {
            return new DespawnTrigger(triggerEvent, mGameworldController, agent, triggerScope);
        }

        /// <summary>
        /// Creates the trigger that acts when a tile at the given position is entered. It has no
        /// trigger event parameter, unlike the event-driven creators in this class.
        /// </summary>
        public ITrigger CreateTileTrigger(IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect)
        {
            return new EnterTileActivityTrigger(position, tileEffect, mEntitySystem,
                mGameworldController.Gameworld.ActivitySystem);
        }

        public ITrigger CreateTileEffectSpawnTrigger(ITriggerEvent triggerEvent, IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect)
        {
            return new TileEffectSpawnTrigger(triggerEvent, position, mGameworldController.Gameworld, tileEffect,
                mGameworldController);
        }

        public ITrigger CreateStartTurnTrigger(Interfaces.Gameworld.Agent agent)
        {
            // Passes the fixed skill value 2000 for every agent. The ship variant below instead
            // reads its skill from the agent's template.
            return new AgentStartTurnActivityTrigger(mEntitySystem, mGameworldController.Gameworld.ActivitySystem, agent.Id, 2000);
        }

        public ITrigger CreateShipStartTurnTrigger(Interfaces.Gameworld.Agent agent)
        {
            // Resolves the agent's core template from its template id. The template's
            // StartTurnSkill is what the ship start-turn trigger will run.
            var shipAgentTemplate = mAgentData.GetCoreAgentTemplate(agent.AgentTemplateId);
            return new ShipStartTurnActivityTrigger(mEntitySystem, mGameworldController.Gameworld.ActivitySystem, agent.Id, shipAgentTemplate.StartTurnSkill);
        }

        public ITrigger CreateAgentDiedDistributeAetherTrigger(Interfaces.Gameworld.Agent agent)
        {
            // Passes the fixed value 2007 together with the dying agent, which the trigger keeps.
            return new AgentDiedDistributeAetherActivityTrigger(2007, mEntitySystem,
                mGameworldController.Gameworld.ActivitySystem, agent);
        }
    }
}
