using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Controls the gameplay instance.
    /// </summary>
    public interface IGameworldController : IPlayerVerifications, IMissionReconnectDispatcher
    {
        /// <summary>
        /// Raised when a player leaves, and when the mission outcome has been worked out.
        /// </summary>
        event EventHandler<PlayerLeftMissionEventArgs> OnPlayerLeftMission;
        event EventHandler<MissionOutcomeCalculatedEventArgs> OnMissionOutcomeCalculated;

        /// <summary>
        /// The gameplay instance.
        /// </summary>
        IGameworldInstance Gameworld { get; }

        /// <summary>
        /// The turnase simulation.
        /// </summary>
        ITurnbasedSimulation Simulation { get; }

        /// <summary>
        /// The feedback factory to translate commands into feedback.
        /// </summary>
        IFeedbackFactory FeedbackFactory { get; }

        /// <summary>
        /// The static data for the agents used in the Simulation.
        /// </summary>
        IAgentData AgentData { get; }

        /// <summary>
        /// The players in the Simulation.
        /// </summary>
        IPlayerCollection Players { get; }

        /// <summary>
        /// Start the gameplay simulation and interpret the given turn times.
        /// </summary>
        void Start();

        /// <summary>
        /// Registers a trigger with the running gameworld.
        /// </summary>
        void AddTrigger(ITrigger trigger);

        /// <summary>
        /// Executes the given logic comments.
        /// </summary>
        /// <param name="agentCommands">The commands to execute.</param>
        void Execute ( IEnumerable<ICommand> agentCommands );

        /// <summary>
        /// The feedback system for converting logic commands into visualization commands.
        /// </summary>
        /// <param name="gameworldPresentationSystem">The gameworld presentation and visialization system</param>
        void SetGameworldFeedback ( IGameworldPresentationSystem gameworldPresentationSystem );

        /// <summary>
        /// Despawns the specified agent when playing a mission
        /// </summary>
        /// <param name="agent">The agent to despawn</param>
        void DespawnAgent(Agent agent);
        
        /// <summary>
        /// Applies a finished mission outcome to the gameworld.
        /// </summary>
        void ProcessMissionOutcome(IMissionOutcome missionOutcome);

        /// <summary>
        /// Set all flags for to true that the simulation can continue after this slot
        /// </summary>
        void EndTurn();

        /// <summary>
        /// A player has left the current mission
        /// </summary>
        /// <param name="playerID">The ID of the player.</param>
        void LeaveMission(ulong playerID);
        /// <summary>
        /// Reconnect hooks, called with the player id as a reconnect goes on.
        /// </summary>
        void PlayerTryingToReconnect(ulong playerId);
        void PlayerReconnected(ulong playerId);
        /// <summary>
        /// Reports how much turn time the given player has left.
        /// </summary>
        void SentTurnTime(ulong playerId, float timeLeft);
    }
}
