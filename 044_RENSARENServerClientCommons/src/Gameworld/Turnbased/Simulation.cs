/*
 * Drives the turn-based gameworld from outside: it starts the command processor and presentation,
 * forwards agent commands, and adds or removes agents. The agent turn evaluator owns the turn
 * order. Each turn change it reports becomes either a turn started on the turn observer or a spawn
 * request when the new slot holds no agent. Start must be called before Execute. mStarted gates
 * both command execution and turn-change handling, so after Stop, incoming commands and turn
 * changes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    /// <summary>
    /// Represents the base gameworld which hold all necessary information of the underlying Simulation
    /// and allows for Queries about its state
    /// </summary>
    public class Simulation : ITurnbasedSimulation
    {
        private readonly ICommandProcessor mCommandProcessor;
        private readonly IAgentTurnEvaluator mAgentTurnEvaluator;
        private readonly ITurnObserver mTurnObserver;
        private readonly IPlayerCollection mPlayerCollection;
        private readonly IEntitySystem mEntitySystem;
        private readonly ITriggerSystem mTriggerSystem;
        private IGameworldPresentationSystem mGameworldPresentationSystem;

        private readonly IInitiateSpawnVisualizationEventBuilder mInitiateSpawnVisualizationEventBuilder;

        /// <summary>
        /// Set by the first Start and never cleared, so restarting after Stop does not start the
        /// command processor a second time.
        /// </summary>
        private bool mCommandProcessorHasBeenStarted;
        /// <summary>
        /// True between Start and Stop; Execute and OnTurnChanged do nothing while it is false.
        /// </summary>
        private bool mStarted;

        public Simulation(ICommandProcessor commandProcessor, IAgentTurnEvaluator agentTurnEvaluator,
            ITurnObserver turnObserver,            
            IGameworldPresentationSystem gameworldPresentationSystem, 
            IPlayerCollection playerCollection, IEntitySystem entitySystem, ITriggerSystem triggerSystem)
        {
            mCommandProcessor = commandProcessor;
            mAgentTurnEvaluator = agentTurnEvaluator;
            mTurnObserver = turnObserver;
            mPlayerCollection = playerCollection;
            mEntitySystem = entitySystem;
            mTriggerSystem = triggerSystem;

            GameworldPresentationSystem = gameworldPresentationSystem;

            mInitiateSpawnVisualizationEventBuilder = new InitiateSpawnVisualizationEventBuilder();

            mAgentTurnEvaluator.OnTurnChanged += OnTurnChanged;
        }

        /// <summary>
        /// Replaceable from outside but only readable inside this class.
        /// </summary>
        public IGameworldPresentationSystem GameworldPresentationSystem
        {
            private get
            {
                return mGameworldPresentationSystem;
            }
            set 
            { 
                mGameworldPresentationSystem = value;
            }
        }

        public void Start()
        {
            if (!mCommandProcessorHasBeenStarted)
                mCommandProcessor.Start();
            mCommandProcessorHasBeenStarted = true;

            // mStarted is set only after the presentation has started, so turn changes raised
            // during StartGameworld are not forwarded to the turn observer.
            GameworldPresentationSystem.StartGameworld(mAgentTurnEvaluator.SlotAssignmentInfo);
            mStarted = true;

            // If an agent is currently controlled by the AI,
            // the agent spawn is only triggered after the AI has finished its turn first.
            if (!mAgentTurnEvaluator.CurrentSlot.IsEmpty)
                mTurnObserver.StartTurn(mAgentTurnEvaluator.CurrentSlot.Agent);
            // If not, the agent spawn needs to be triggered.
            else
                InitiateAgentSpawn(mAgentTurnEvaluator.CurrentSlot);

        }

        public void Execute(IEnumerable<ICommand> agentCommands)
        {
            // Materialized once so Any and the processor do not enumerate the caller's sequence
            // twice.
            agentCommands = agentCommands.ToList();

            // An empty batch returns before the start check, so it never throws, even before
            // Start.
            if(!agentCommands.Any())
                return;

            if (!mCommandProcessorHasBeenStarted)
                throw new InvalidOperationException("Start must be called before commands can be executed.");

            // Started once but since stopped: commands are dropped without error.
            if (mStarted)
                mCommandProcessor.Execute(agentCommands);
        }

        public void EndTurn()
        {
            mAgentTurnEvaluator.ProceedToNextSlot();
        }

        public void AddAgent(Agent agent)
        {
            // Agents that carry a CoreComponent are not put into the turn order or their player's
            // agents; the slot-index overload makes no such check.
            if(mEntitySystem.HasComponent<CoreComponent>(agent))
                return;

            mAgentTurnEvaluator.SpawnAgent(agent);
            mPlayerCollection[agent.PlayerID].SpawnAgent(agent);
            
            TriggerSpawnCharacterEvent(agent);
        }

        public void AddAgent(Agent agent, int slotIndex)
        {
            mAgentTurnEvaluator.SpawnAgent(agent, slotIndex);
            mPlayerCollection[agent.PlayerID].SpawnAgent(agent);

            TriggerSpawnCharacterEvent(agent);
        }

        private void TriggerSpawnCharacterEvent(Agent agent)
        {
            var triggerEvent = new SpawnCharacterTriggerEvent(agent.Id);
            // All trigger scopes are updated with the spawn event, and the consumed timeslice is
            // shown immediately.
            var timeslice = mTriggerSystem.UpdateAndConsumeTriggers(triggerEvent, TriggerScope.All);
            GameworldPresentationSystem.VisualizeTriggerFeedback(timeslice);
        }

        public void RemoveAgent(Agent agent)
        {
            // Unlike adding, removing fires no trigger event.
            mAgentTurnEvaluator.DespawnAgent(agent);
            mPlayerCollection[agent.PlayerID].DespawnAgent(agent);
        }

        public void Stop()
        {
            Logger.Debug("Stopping simulation");
            mStarted = false;
        }

        public bool IsCurrentPlayer(ulong playerId)
        {
            // Compares against the current slot's player, which is read even when the slot holds
            // no agent.
            return mAgentTurnEvaluator.CurrentSlot.PlayerInfo.ID == playerId;
        }

        public ITurnSlot CurrentSlot
        {
            get
            {
                return mAgentTurnEvaluator.CurrentSlot;
            }
        }

        private void OnTurnChanged(object sender, TurnChangedEventArgs args)
        {
            if (!mStarted)
                return;

            // The previous turn is ended before the next one starts or a spawn is requested.
            mTurnObserver.EndTurn();

            if (!args.CurrentSlot.IsEmpty)
                mTurnObserver.StartTurn(args.CurrentSlot.Agent);
            else
                InitiateAgentSpawn(args.CurrentSlot);
        }

        private void InitiateAgentSpawn(ITurnSlot slot)
        {
            IPlayer player = mPlayerCollection[slot.PlayerInfo.ID];
            
            // When the slot's script predefines commands, spawn candidates come from the scripted
            // context; otherwise the player's regular candidates are used. The same predefined
            // commands go into the event either way.
            var spawnCandidates = slot.ScriptedTurnSlotContext.PredefinedCommands.Any()
                ? player.GetScriptedSpawnCandidates(slot.ScriptedTurnSlotContext)
                : player.GetSpawnCandidates();

            var evt = mInitiateSpawnVisualizationEventBuilder
                .WithSpawnCandidates(spawnCandidates)
                .WithPredefinedCommands(slot.ScriptedTurnSlotContext.PredefinedCommands)
                .Build();

            GameworldPresentationSystem.InitiateSpawnAgent(evt);
        }
    }
}
