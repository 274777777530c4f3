/*
 * Converts the spawn point turn phases used in level data into the simulation's TurnPhase values
 * through a fixed lookup table.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.UnityCommons.Gameplay
{
    public static class SpawnPointTurnPhaseExtensions
    {
        /// <summary>
        /// One entry per supported phase; for example, StartTurn maps to SimulationStartTurn and
        /// AfterAction maps to AfterSkill. A SpawnPointTurnPhase value with no entry here fails
        /// conversion.
        /// </summary>
        private static readonly Dictionary<SpawnPointTurnPhase, TurnPhase> sTurnPhaseMapping = new Dictionary<SpawnPointTurnPhase, TurnPhase>(new AotCompatibleComparer<SpawnPointTurnPhase>())
        {
            {SpawnPointTurnPhase.StartMission, TurnPhase.SimulationStart},
            {SpawnPointTurnPhase.StartTurn, TurnPhase.SimulationStartTurn},
            {SpawnPointTurnPhase.EndTurn, TurnPhase.SimulationEndTurn},
            {SpawnPointTurnPhase.OnStateChange, TurnPhase.OnTriggerStateChange},
            {SpawnPointTurnPhase.EndRound, TurnPhase.SimulationEndRound},
            {SpawnPointTurnPhase.AfterAction, TurnPhase.AfterSkill},
            {SpawnPointTurnPhase.StartTurnOwnGroup, TurnPhase.SimulationStartTurnOwnGroup}
        };

        public static TurnPhase ConvertToTurnPhase(this SpawnPointTurnPhase spawnPointTurnPhase)
        {
            // Unmapped values raise an InvalidOperationException that names the value, instead of
            // the dictionary's KeyNotFoundException.
            if(!sTurnPhaseMapping.ContainsKey(spawnPointTurnPhase))
            {
                throw new InvalidOperationException(string.Format("Unknown turn phase: {0}", spawnPointTurnPhase));
            }

            return sTurnPhaseMapping[spawnPointTurnPhase];
        }
    }
}
