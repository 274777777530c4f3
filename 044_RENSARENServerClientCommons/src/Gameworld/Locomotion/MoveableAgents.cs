using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Looks up moving units by their single current grid cell. The sequence is kept as given and
    /// enumerated again on every query.
    /// </summary>
    public class MoveableAgents
    {
        private readonly IEnumerable<MoveableAgent> mMoveableAgents;

        public MoveableAgents(IEnumerable<MoveableAgent> moveableAgents)
        {
            mMoveableAgents = moveableAgents;
        }

        /// <summary>
        /// Returns the first unit standing exactly on the position, or null when the cell is free.
        /// </summary>
        public ISimulationParticipant CheckForCollision(IntVector2D newPosition)
        {
            return mMoveableAgents.FirstOrDefaultAotCompatible(a => a.GridPosition == newPosition);
        }

        /// <summary>
        /// Returns every unit whose position IsAdjacent to the given one. The result is lazy, so it
        /// reflects positions at the time it is enumerated.
        /// </summary>
        public IEnumerable<ISimulationParticipant> CheckForAdequatAgents(IntVector2D newPosition)
        {
            return mMoveableAgents.Where(m => newPosition.IsAdjacent(m.GridPosition)).Select(a => (ISimulationParticipant)a);
        }
    }
}
