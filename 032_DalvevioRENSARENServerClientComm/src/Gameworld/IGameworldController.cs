using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// The Gameworld Controller manages the actual gameworld instance, including the complete access of external components to the gameworld.
    /// Also serves as entry point from the network calls to the game logic.
    /// </summary>
    public interface IGameworldController : IPlayerVerifications, IDisposable
    {
        /// <summary>
        /// StartMission and StartFirstRound are separate steps, so a mission can exist before its
        /// first round starts.
        /// </summary>
        void StartMission();

        void StartFirstRound();

        /// <summary>
        /// Takes an array of player ids, so several players can leave at once.
        /// </summary>
        void LeaveMission(int[] playerID);

        IGameworldInstance Gameworld { get; }

        void Execute(ICommand agentCommand);

        /// <summary>
        /// The callback runs when a mission is left.
        /// </summary>
        void SetLeaveMissionCallback(Action onLeaveMission);
    }
}
