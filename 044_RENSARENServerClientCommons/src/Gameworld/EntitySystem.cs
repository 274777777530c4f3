/*
 * Keeps the registry of agents and the components attached to each, keyed by component type. An
 * agent must be registered before components are added to it. Lookups by component type match any
 * registered type that the requested type is assignable from, so an interface finds a component
 * stored under its concrete class. Lookups by id scan all agents one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class EntitySystem : IEntitySystem
    {
        /// <summary>
        /// The outer key is the agent; the inner key is the type a component was registered under.
        /// </summary>
        private readonly Dictionary<Agent, Dictionary<Type, object>> mAgentsWithComponents;

        public EntitySystem()
        {
            mAgentsWithComponents = new Dictionary<Agent, Dictionary<Type, object>>();
        }

        public Agent this[int agentId]
        {
            // First throws InvalidOperationException when no agent has this id, so use Contains to
            // check first.
            get { return mAgentsWithComponents.Keys.First(k => k.Id == agentId); }
        }

        Agent IEntitySystem.this[Dalvevio.GameLogic.Framework.IIdentifiableComposite composite]
        {
            get { return this[(int)composite.Id]; }
        }

        public bool Contains(int agentId)
        {
            return mAgentsWithComponents.Keys.Any(a => a.Id == agentId);
        }

        public void Register(Agent agent)
        {
            // A duplicate registration throws rather than wiping the agent's existing components.
            if (mAgentsWithComponents.ContainsKey(agent)) throw new InvalidOperationException("Tried to add existing agent.");
            mAgentsWithComponents.Add(agent, new Dictionary<Type, object>());
        }

        public void Unregister(Agent agent)
        {
            if (!mAgentsWithComponents.ContainsKey(agent)) throw new InvalidOperationException("Tried to remove non-existing agent.");
            mAgentsWithComponents.Remove(agent);
        }

        public IEnumerable<Agent> GetAllAgents()
        {
            // Returns an array copy, so callers may register or unregister agents while iterating
            // it.
            return mAgentsWithComponents.Keys.ToArray();
        }

        public bool VerifyPlayerAccess(ulong playerID, int agentID)
        {
            // False both for an unknown agent id and for an agent owned by another player.
            return mAgentsWithComponents.Keys.Any(a => a.Id == agentID && a.PlayerID == playerID);
        }

        public void AddComponent<T>(Agent entity, T component)
        {
            AddComponent(entity, component, typeof(T));
        }

        public void AddComponent(Agent entity, object component)
        {
            AddComponent(entity, component, component.GetType());
        }

        private void AddComponent(Agent entity, object component, Type componentType)
        {
            // Indexing throws KeyNotFoundException for an unregistered agent, and a second
            // component under the same type key throws InvalidOperationException.
            if (mAgentsWithComponents[entity].ContainsKey(componentType)) throw new InvalidOperationException(string.Format("Entity already contains component of type {0}", componentType.Name));
            mAgentsWithComponents[entity].Add(componentType, component);
        }

        public T GetComponent<T>(Agent agent)
        {
            // Takes the first type key that T is assignable from; if several match, dictionary
            // enumeration order decides which one is returned.
            var key = mAgentsWithComponents[agent].Keys.FirstOrDefaultAotCompatible(k => typeof (T).IsAssignableFrom(k));
            if (key != null)
            {
                return (T) (mAgentsWithComponents[agent][key]);
            }
            throw new InvalidOperationException(string.Format("Failed to retrieve component of type {0}", typeof(T).Name));
        }

        public IEnumerable<Agent> GetAgentsWithComponent<T>()
        {
            // This is a lazy query, so registering or unregistering agents while it is enumerated,
            // including inside a ForEachComponent action, makes the enumeration throw.
            return from kvp in mAgentsWithComponents
                   where kvp.Value.Any(a => typeof(T).IsAssignableFrom(a.Key))
                   select kvp.Key;
        }

        public bool HasComponent<T>(Agent entity)
        {
            var key = mAgentsWithComponents[entity].Keys.FirstOrDefaultAotCompatible(k => typeof (T).IsAssignableFrom(k));
            return key != null;
        }

        public void ForEachComponent<T>(Action<Agent, T> action)
        {
            foreach (var agent in GetAgentsWithComponent<T>())
            {
                action(agent, GetComponent<T>(agent));
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (var kvp in mAgentsWithComponents)
            {
                builder.AppendFormat("agent: {0}", kvp.Key);
                builder.AppendLine();
                foreach (var a in kvp.Value)
                {
                    builder.AppendFormat("- type: {0}, value: {1}", a.Key, a.Value);
                    builder.AppendLine();
                }
            }
            return builder.ToString();
        }
    }
}
