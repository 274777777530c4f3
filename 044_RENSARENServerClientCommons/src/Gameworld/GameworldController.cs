namespace RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
    using RENSAREN.Core.Compability.Interfaces.Logging;
    using RENSAREN.Core.Compability.Logging;
    using RENSAREN.ServerClientCommons.Interfaces;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
    using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
    using RENSAREN.ServerClientCommons.Interfaces.Trigger;
    using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

    /// <summary>
    /// Instances of this class are used to communicate with a gameworld instance.
    /// </summary>
    public class GameworldController : IGameworldController, IPlayerVerifications, IMissionReconnectDispatcher
    {
        /// <summary>
        /// Shared by every controller in the process, so each instance gets its own mission id for
        /// log prefixes.
        /// </summary>
        private static readonly IDGenerator sIDGenerator = new IDGenerator();

        private readonly IGameworldInstance mGameworld;

        private readonly IPlayerCollection mPlayers;

        private readonly ITurnbasedSimulation mSimulation;

        private readonly IAgentGridCellAssigner mAgentGridCellAssigner;

        private readonly IFeedbackFactory mFeedbackFactory;

        private readonly IAgentData mAgentData;

        private readonly IEnumerable<TileEffectDefinition> mInitialTileEffects;

        private readonly IGlobalData mGlobalData;

        private readonly IMatchSpecificData mSpecificData;

        // Stateful
        private readonly int mMissionID;
        
        /// <summary>
        /// Backing fields for the explicit event accessors below; each stays null until a handler
        /// is added, which is why every raise checks for null first.
        /// </summary>
        private System.EventHandler<PlayerLeftMissionEventArgs> mOnPlayerLeftMissionDelegate;

        private System.EventHandler<MissionOutcomeCalculatedEventArgs> mOnMissionOutcomeCalculatedDelegate;

        private System.EventHandler<PlayerTryingToReconnectMissionEventArgs> mOnPlayerTryingToReconnectDelegate;

        private System.EventHandler<PlayerReconnectedMissionEventArgs> mOnPlayerReconnectedDelegate;

        private System.EventHandler<PlayerSentTurnTimeEventArgs> mOnPlayerSentTurnTimeDelegate;

        /// <summary>
        /// Initializes a new instance of the <see cref="GameworldController"/> class.
        /// </summary>
        /// <param name="gameworld">
        /// The gameworld instance which is controlled by this instance.
        /// </param>
        /// <param name="players">
        /// All players in the gameworld.
        /// </param>
        /// <param name="simulation">
        /// The simulation logic for the gameworld.
        /// </param>
        /// <param name="agentGridCellAssigner">
        /// The agent grid cell assigner.
        /// </param>
        /// <param name="feedbackFactory">
        /// Factory, which builds visual feedback for actions, such as skill execution and movement.
        /// </param>
        /// <param name="agentData">
        /// Static data container about all agents, which may appear in the gameworld.
        /// </param>
        /// <param name="initialTileEffects">
        /// The tile effects, which exist in the game world at the beginning of the mission.
        /// </param>
        /// <param name="globalData">
        /// The shared static game data.
        /// </param>
        /// <param name="specificData">
        /// The match specific data.
        /// </param>
        public GameworldController(IGameworldInstance gameworld, IPlayerCollection players, ITurnbasedSimulation simulation, IAgentGridCellAssigner agentGridCellAssigner, IFeedbackFactory feedbackFactory, IAgentData agentData, IEnumerable<TileEffectDefinition> initialTileEffects, IGlobalData globalData, IMatchSpecificData specificData)
        {
            // The constructor only stores its collaborators; nothing is spawned or started until
            // Start is called.
            this.mGameworld = gameworld;
            this.mPlayers = players;
            this.mSimulation = simulation;
            this.mAgentGridCellAssigner = agentGridCellAssigner;
            this.mFeedbackFactory = feedbackFactory;
            this.mAgentData = agentData;
            this.mInitialTileEffects = initialTileEffects;
            this.mGlobalData = globalData;
            this.mSpecificData = specificData;

            // Stateful
            this.mMissionID = sIDGenerator.GetNextID();
        }

        /// <inheritdoc/>
        public void AddTrigger(ITrigger trigger)
        {
            this.mGameworld.TriggerSystem.AddTrigger(trigger);
        }

        /// <inheritdoc/>
        public void TriggerImmediately(ITrigger trigger)
        {
            // Marks the trigger active and consumes it right away, bypassing the trigger system's
            // queue; the trigger is never added to it.
            trigger.TriggerState = TriggerState.Active;
            trigger.Consume();
        }

        /// <inheritdoc />
        public event System.EventHandler<MissionOutcomeCalculatedEventArgs> OnMissionOutcomeCalculated
        {
            add
            {
                this.mOnMissionOutcomeCalculatedDelegate += value;
            }

            remove
            {
                this.mOnMissionOutcomeCalculatedDelegate -= value;
            }
        }

        /// <inheritdoc />
        public IGameworldInstance Gameworld
        {
            get
            {
                return this.mGameworld;
            }
        }

        /// <inheritdoc />
        public ITurnbasedSimulation Simulation
        {
            get
            {
                return this.mSimulation;
            }
        }

        /// <inheritdoc />
        public IFeedbackFactory FeedbackFactory
        {
            get
            {
                return this.mFeedbackFactory;
            }
        }

        /// <inheritdoc />
        public IAgentData AgentData
        {
            get
            {
                return this.mAgentData;
            }
        }

        /// <inheritdoc />
        public IPlayerCollection Players
        {
            get
            {
                return this.mPlayers;
            }
        }

        /// <inheritdoc/>
        public void Execute(IEnumerable<ICommand> agentCommands)
        {
            this.mSimulation.Execute(agentCommands);
        }

        /// <inheritdoc />
        public void ProcessMissionOutcome(IMissionOutcome missionOutcome)
        {
            // The simulation is stopped before listeners hear of the outcome, so no further turn
            // can run while they handle it.
            this.mSimulation.Stop();

            if (this.mOnMissionOutcomeCalculatedDelegate != null)
            {
                // Raised with a null sender, unlike the other events here, which pass this
                // controller.
                this.mOnMissionOutcomeCalculatedDelegate(null, new MissionOutcomeCalculatedEventArgs(missionOutcome));
            }

            // The mission end is shown after listeners have run.
            this.mGameworld.GameworldPresentationSystem.VisualizeMissionEnd(new EndMissionVisualizationEvent(missionOutcome));
        }

        /// <inheritdoc />
        public void EndTurn()
        {
            this.mSimulation.EndTurn();
        }

        /// <inheritdoc />
        public void LeaveMission(ulong playerID)
        {
            Logger.Info(this.CreateLogMessage("Player {0} left the mission.", playerID));

            // Agents are removed before the left event is raised, so listeners already see the
            // gameworld without this player's characters.
            this.DespawnAllCharacters(playerID);

            this.InvokeOnPlayerLeftMission(new PlayerLeftMissionEventArgs(playerID));
        }

        public void PlayerTryingToReconnect(ulong playerId)
        {
            Logger.Info(this.CreateLogMessage("Player {0} is trying to reconnect", playerId));

            this.InvokePlayerTryingToReconnect(new PlayerTryingToReconnectMissionEventArgs(playerId));
        }

        public void PlayerReconnected(ulong playerId)
        {
            Logger.Info(this.CreateLogMessage("Player {0} has reconnected", playerId));

            this.InvokePlayerReconnected(new PlayerReconnectedMissionEventArgs(playerId));
        }

        /// <summary>
        /// Invokes the event triggered when the turn time of a player has been received
        /// </summary>
        /// <param name="playerId">The Id of the player which sent the turn time</param>
        /// <param name="timeLeft">The remaining time of the player</param>
        public void SentTurnTime(ulong playerId, float timeLeft)
        {
            Logger.Info(this.CreateLogMessage("Received turn time {1} from {0}", playerId, timeLeft));

            this.InvokeSentTurnTime(playerId, timeLeft);
        }

        /// <summary>
        /// Invokes the event triggered when the turn time of a player has been received
        /// </summary>
        /// <param name="playerId">The Id of the player which sent the turn time</param>
        /// <param name="timeLeft">The remaining time of the player</param>
        private void InvokeSentTurnTime(ulong playerId, float timeLeft)
        {
            if (this.mOnPlayerSentTurnTimeDelegate != null)
            {
                this.mOnPlayerSentTurnTimeDelegate(this, new PlayerSentTurnTimeEventArgs(playerId, timeLeft));
            }
        }

        /// <summary>
        /// Occurs when a player sent his turn time
        /// </summary>
        public event System.EventHandler<PlayerSentTurnTimeEventArgs> OnPlayerSentTurnTime
        {
            add
            {
                this.mOnPlayerSentTurnTimeDelegate += value;
            }

            remove
            {
                this.mOnPlayerSentTurnTimeDelegate -= value;
            }
        }

        /// <summary>
        /// Invokes the event triggered when a player has reconnected.
        /// </summary>
        /// <param name="eventArgs">Provides additional information about the event</param>
        private void InvokePlayerReconnected(PlayerReconnectedMissionEventArgs eventArgs)
        {
            if (this.mOnPlayerReconnectedDelegate != null)
            {
                this.mOnPlayerReconnectedDelegate(this, eventArgs);
            }
        }

        /// <summary>
        /// Occurs when a player has reconnected
        /// </summary>
        public event System.EventHandler<PlayerReconnectedMissionEventArgs> OnPlayerReconnected
        {
            add
            {
                this.mOnPlayerReconnectedDelegate += value;
            }

            remove
            {
                this.mOnPlayerReconnectedDelegate -= value;
            }
        }

        /// <summary>
        /// Occurs when a player is trying to reconnect.
        /// </summary>
        public event System.EventHandler<PlayerTryingToReconnectMissionEventArgs> OnPlayerTryingToReconnect
        {
            add
            {
                this.mOnPlayerTryingToReconnectDelegate += value;
            }

            remove
            {
                this.mOnPlayerTryingToReconnectDelegate -= value;
            }
        }

        /// <summary>
        /// Invokes the event triggered when a player is trying to reconnect.
        /// </summary>
        /// <param name="eventArgs">Provides additional information about the event</param>
        private void InvokePlayerTryingToReconnect(PlayerTryingToReconnectMissionEventArgs eventArgs)
        {
            if (this.mOnPlayerTryingToReconnectDelegate != null)
            {
                this.mOnPlayerTryingToReconnectDelegate(this, eventArgs);
            }
        }

        /// <summary>
        /// Despawns all characters of the player with the specified id.
        /// </summary>
        /// <param name="playerID">
        /// The player id.
        /// </param>
        private void DespawnAllCharacters(ulong playerID)
        {
            // The list is copied with ToList first, because DespawnAgent unregisters agents from
            // the same entity system being queried; enumerating it lazily while removing would
            // change the source under the loop.
            var playersAgents = this.mGameworld.EntitySystem.GetAgentsWithComponent<CharacterAgentComponent>().Where(agent => agent.PlayerID == playerID).ToList();

            foreach (var agent in playersAgents)
            {
                this.DespawnAgent(agent);
            }
        }

        /// <inheritdoc />
        public void DespawnAgent(Agent agent)
        {
            // The despawn is shown while the agent is still registered; after that it is removed
            // from the grid, the entity system and the simulation in turn.
            this.mGameworld.GameworldPresentationSystem.DespawnAgent(new AgentDespawnVisualizationEvent(agent));
            this.mAgentGridCellAssigner.RemoveAgent(agent);
            this.mGameworld.EntitySystem.Unregister(agent);
            this.mSimulation.RemoveAgent(agent);
        }

        /// <inheritdoc />
        public event System.EventHandler<PlayerLeftMissionEventArgs> OnPlayerLeftMission
        {
            // These two accessors are synchronized on the instance, unlike the other events here,
            // whose add and remove are not locked.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.mOnPlayerLeftMissionDelegate += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnPlayerLeftMissionDelegate -= value;
            }
        }

        /// <summary>
        /// Invokes the "on player left mission" event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        private void InvokeOnPlayerLeftMission(PlayerLeftMissionEventArgs args)
        {
            if (this.mOnPlayerLeftMissionDelegate != null)
            {
                this.mOnPlayerLeftMissionDelegate(this, args);
            }
        }

        /// <inheritdoc />
        public void Start()
        {
            // The order matters: tile effects, then cores, then match triggers, each flushed
            // before the next, and the simulation starts only after all of them are applied.
            this.SpawnInitialTileTriggers();
            this.SpawnCores();
            this.InitialTriggers();
            this.mSimulation.Start();
        }

        private void SpawnInitialTileTriggers()
        {
            var tileEffects = this.mGlobalData.TileEffects;

            foreach (var tileEffectDefinition in this.mInitialTileEffects)
            {
                // The effect id is cast to ulong to index the global tile effect table; an id
                // missing from that table fails here, during Start.
                this.AddTrigger(this.mGameworld.TriggerFactory.CreateTileEffectSpawnTrigger(ImmediateTriggerEvent.Instance, tileEffectDefinition.GridPosition, tileEffects[(ulong)tileEffectDefinition.TileEffectId]));
            }

            // These triggers should already be applied before the first player turn.
            this.mGameworld.TriggerSystem.UpdateAndConsumeTriggers(ImmediateTriggerEvent.Instance, TriggerScope.All);
        }

        /// <summary>
        /// Core triggers come from the match data and are added and flushed like the tile triggers.
        /// </summary>
        private void SpawnCores()
        {
            this.mSpecificData.GetCoreTriggers(mGameworld.TriggerFactory).Apply(this.AddTrigger);

            // These triggers should already be applied before the first player turn.
            this.mGameworld.TriggerSystem.UpdateAndConsumeTriggers(ImmediateTriggerEvent.Instance, TriggerScope.All);
        }

        private void InitialTriggers()
        {
            // Match-specific initial triggers are flushed last, after tiles and cores exist in the
            // world.
            this.mSpecificData.GetInitialTriggers(this.mGameworld.TriggerFactory).Apply(this.AddTrigger);

            // These triggers should already be applied before the first player turn.
            this.mGameworld.TriggerSystem.UpdateAndConsumeTriggers(ImmediateTriggerEvent.Instance, TriggerScope.All);
        }

        /// <inheritdoc/>
        public void SetGameworldFeedback(IGameworldPresentationSystem gameworldPresentationSystem)
        {
            // The new presentation system must reach both the gameworld and the simulation, or the
            // two would report to different sinks.
            this.mGameworld.SetGameworldFeedback(gameworldPresentationSystem);
            this.mSimulation.GameworldPresentationSystem = gameworldPresentationSystem;
        }

        /// <summary>
        /// Creates a <see cref="LogMessage" /> message with this <see cref="GameworldController" /> prefix.
        /// </summary>
        /// <param name="message">
        /// The log message.
        /// </param>
        /// <param name="args">
        /// The parameters for the log message.
        /// </param>
        /// <returns>
        /// A <see cref="LogMessage" /> log message, prefixed with this <see cref="GameworldController" />
        /// </returns>
        private LogMessage CreateLogMessage(string message, params object[] args)
        {
            // With mission id 7 the prefix is "[GameworldController #7]: ". Format arguments then
            // apply to the whole string, so the prefix must not contain braces.
            var logMessage = string.Format("[GameworldController #{0}]: ", this.mMissionID);

            return LogMessage.Create(logMessage + message, args);
        }

        /// <inheritdoc cref="IPlayerVerifications"/>
        public bool IsCurrentPlayer(ulong playerID)
        {
            return mSimulation.IsCurrentPlayer(playerID);
        }

        /// <inheritdoc cref="IPlayerVerifications"/>
        public bool CanPlayerAccessAgent(ulong playerID, int agentID)
        {
            return mGameworld.EntitySystem.VerifyPlayerAccess(playerID, agentID);
        }
    }
}
