/*
 * Keeps visual entities keyed by int agent id and runs as an updatable system. It can be
 * enumerated and answers per-player queries: the single core for a player and the agents that
 * player controls.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Timing;


namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualEntityRegistry : IUpdatableSystem, IEnumerable<IVisualEntity>
    {
        bool Exists(int agentID);
        void AddVisualEntity(IVisualEntity visualEntity);
        void RemoveVisualEntity(int agentID);
        IVisualEntity this[int agentId] { get; }

        IVisualCore GetCoreForPlayer(ulong playerID);
        IEnumerable<IVisualEntity> GetAgentsControlledByPlayer(ulong playerID);
    }
}
