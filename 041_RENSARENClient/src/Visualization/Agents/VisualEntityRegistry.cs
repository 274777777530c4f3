/*
 * Keeps the client's visual entities in a dictionary keyed by their integer ID, where callers add,
 * look up, remove and enumerate them. Update passes the scaled delta time to every entity, and
 * removal takes an entity out of the registry before disposing it.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Time;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization.Agents
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;

    public class VisualEntityRegistry : Interfaces.Visualization.Agents.IVisualEntityRegistry
    {
        private readonly Dictionary<int, IVisualEntity> mAgents = new Dictionary<int, IVisualEntity>(new AotCompatibleComparer<int>());

        public IVisualEntity this[int agentId]
        {
            // Throws KeyNotFoundException for an unknown ID, so callers can check Exists first.
            get { return this.mAgents[agentId]; }
        }

        public bool Exists(int agentID)
        {
            return this.mAgents.ContainsKey(agentID);
        }

        public void AddVisualEntity(IVisualEntity visualEntity)
        {
            // Dictionary.Add throws ArgumentException if an entity with the same ID is already
            // registered.
            this.mAgents.Add(visualEntity.ID, visualEntity);
        }

        public void Update(IDeltaTime delta)
        {
            this.mAgents.Values.Apply(a => a.Update(delta.ScaledDeltaTime));
        }

        public void RemoveVisualEntity(int agentID)
        {
            IVisualEntity agent = this.mAgents[agentID];
            this.mAgents.Remove(agent.ID);

            // Disposal follows removal, so the registry never holds a disposed entity.
            agent.Dispose();
        }

        public IVisualCore GetCoreForPlayer(ulong playerID)
        {
            // Returns null when the player has no core, and throws InvalidOperationException if
            // the player has more than one.
            return this.mAgents.Values.OfType<IVisualCore>().SingleOrDefault(c => c.PlayerID == playerID);
        }

        public IEnumerable<IVisualEntity> GetAgentsControlledByPlayer(ulong playerID)
        {
            // The query runs lazily, so it reflects the registry at enumeration time rather than
            // at this call.
            return from idAgentPair in this.mAgents
                   select idAgentPair.Value into agent
                   where agent.PlayerID == playerID
                   select agent;
        }

        public IEnumerator<IVisualEntity> GetEnumerator()
        {
            return this.mAgents.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

}
