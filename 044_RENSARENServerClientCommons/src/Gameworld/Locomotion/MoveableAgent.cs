/*
 * Mutable simulation record of an agent id and a grid cell. Move only adds the delta to the stored
 * cell, for example (2, 3) plus (1, 0) gives (3, 3), and touches no entity or component.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class MoveableAgent : ISimulationParticipant
    {
        public int AgentId { get; private set; }
        public IntVector2D GridPosition { get; private set; }

        public MoveableAgent(int agentId, IntVector2D gridPosition)
        {
            AgentId = agentId;
            GridPosition = gridPosition;
        }

        public void Move(IntVector2D delta)
        {
            GridPosition = GridPosition + delta;
        }
    }
}
