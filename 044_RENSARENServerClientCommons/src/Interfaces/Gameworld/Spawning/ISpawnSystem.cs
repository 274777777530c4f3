using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Spawning
{
    /// <summary>
    /// This interface callable from outside the GameLogic allows introduction of new characters onto the map.
    /// </summary>
    public interface ISpawnSystem
    {
        /// <summary>
        /// This method allows spawning the given agent onto the board at the desired position. If that position can't be filled due to occupation by other agents/traps or geometrical/permission restrictions, another position will be used.
        /// The actual position is determined by this system from its knowledge about the playing field and the agents position on it.
        /// This method will not change the playing order.
        /// </summary>
        /// <param name="agent">The fully equipped and configured agent to spawn</param>
        /// <param name="targetPosition">The desired world position.</param>
        /// <param name="viewDirection">The desired direction for the agent to face when spawned.</param>
        /// <param name="movementRange">The movement range of the agent to spawn; This has to be specified manually as this system only knows the Agent ID, but not the Agent type eg. Core . </param>
        void SpawnAgentOntoMap(Agent agent, IntVector2D targetPosition, IntVector2D viewDirection, int movementRange, IEnumerable<IntVector2D> startPositions);
    }
}
