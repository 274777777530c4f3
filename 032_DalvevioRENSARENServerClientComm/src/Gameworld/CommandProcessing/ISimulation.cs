/*
 * Declares the simulation that runs turns over entity groups. Start, Stop and IsRunning cover
 * whether it runs, and Execute takes commands. Listeners register for simulation state and turn
 * phases, and temporary groups can be added and removed. It is disposable and can be captured as a
 * SimulationSnapshot.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public interface ISimulation : IDisposable, ISnapshotable<SimulationSnapshot>
    {
        IEntityGroup CurrentGroup { get; }
        bool IsRunning { get; }

        void Start();

        void Stop();

        /// <summary>
        /// Groups have to be removed before starting them again in the new group.
        /// </summary>
        void MoveToOtherGroup(IEnumerable<Entity> entities, Team newTeam, int playerThatTriggeredSwitch);

        void StartFirstRound();

        void Execute(ICommand agentCommand);

        void AddSimulationStateListener(ISimulationStateListener listener);

        void AddTurnPhaseListener(ITurnPhaseListener listener);
        void RemoveTurnPhaseListener(ITurnPhaseListener listener);

        /// <summary>
        /// setAsActiveGroup defaults to true, so a call without it makes the added group current.
        /// </summary>
        void AddTemporaryGroup(IEntityGroup group, bool setAsActiveGroup = true);
        void RemoveTemporaryGroup(IEntityGroup group);
    }
}
