/*
 * Decides, using the entity system, whether a target agent is affected by a source agent.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation
{
    public interface ITargetFilter
    {
        bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target);
    }
}
