/*
 * Adds, moves and removes agents on grid cells; moves take a target IntVector2D.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface IAgentGridCellAssigner
    {
        void MoveAgentTo(Agent agent, IntVector2D position);

        void RemoveAgent(Agent agent);

        void AddAgent(Agent agent);
    }
}
