/*
 * A simulation participant that blocks a set of grid cells and cannot move.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class StationaryAgent : ISimulationParticipant
    {
        public IEnumerable<IntVector2D> BlockedPositions { get; private set; }
        public int AgentId { get; private set; }

        /// <summary>
        /// It has no single position; callers must use BlockedPositions, because reading this
        /// property throws.
        /// </summary>
        public IntVector2D GridPosition => throw new InvalidOperationException();

        public StationaryAgent(int agentId, IEnumerable<IntVector2D> gridPositions)
        {
            AgentId = agentId;
            BlockedPositions = gridPositions;
        }

        /// <summary>
        /// Any attempt to move a stationary agent throws InvalidOperationException.
        /// </summary>
        public void Move(IntVector2D delta)
        {
            throw new InvalidOperationException();
        }
    }
}
