using System;
using System.Collections.Generic;
using Dalvevio.GameLogic;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Stores agents and their components, and checks which player can control which agent.
    /// </summary>
    public interface IEntitySystem
    {
        /// <summary>
        /// Looks up an agent by its integer id.
        /// </summary>
        Agent this[int agentId] { get; }
        /// <summary>
        /// Looks up an agent by its composite. Both indexers return the same kind of agent.
        /// </summary>
        Agent this[IIdentifiableComposite composite] { get; }

        /// <summary>
        /// Adds an agent to the entity system
        /// </summary>
        /// <param name="agent">the agent that is added to the entity system</param>
        void Register(Agent agent);

        /// <summary>
        /// Removes an agent from the entity system
        /// </summary>
        /// <param name="agent">the agent that is removed from the entity system</param>
        void Unregister(Agent agent);

        /// <summary>
        /// Gets all agents registered with this EntitySystem.
        /// </summary>
        /// <returns>all agents currently registered with the EntitySystem</returns>
        IEnumerable<Agent> GetAllAgents();

        /// <summary>
        /// Adds a component to an agent
        /// </summary>
        /// <typeparam name="T">the type of the component</typeparam>
        /// <param name="entity">the agent the component is added to</param>
        /// <param name="component">the component that is added</param>
        void AddComponent<T>(Agent entity, T component);

        /// <summary>
        /// Gets the component of an agent.
        /// </summary>
        /// <typeparam name="T">the type of the component</typeparam>
        /// <param name="agent">the agent whose component is requested</param>
        /// <returns>the requested component</returns>
        T GetComponent<T>(Agent agent);

        /// <summary>
        /// Gets the agents with a specific component.
        /// </summary>
        /// <typeparam name="T">the type of the component</typeparam>
        /// <returns>the agents with the requested component</returns>
        IEnumerable<Agent> GetAgentsWithComponent<T>();

        /// <summary>
        /// Checks if an agent has a specific component.
        /// </summary>
        /// <typeparam name="T">the type of the component</typeparam>
        /// <param name="entity">the agent whose components are checked</param>
        /// <returns>true, if the agent has the component. otherwise false</returns>
        bool HasComponent<T>(Agent entity);

        /// <summary>
        /// checks if an agent with a specific agentId is registered with this entity system
        /// </summary>
        /// <param name="agentId">the id of the agent</param>
        /// <returns>true, if an agent is currently registered, otherwise false</returns>
        bool Contains(int agentId);

        /// <summary>
        /// iterates through all components of a type and performs an action on all of them
        /// </summary>
        /// <typeparam name="T">the type of the component</typeparam>
        /// <param name="action">the action that will be performed on all components of a type</param>
        void ForEachComponent<T>(Action<Agent, T> action);

        /// <summary>
        /// Checks that the player with the specified ID has access to the agent with the specified ID.
        /// </summary>
        /// <param name="playerID">The player ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <returns>true if the user has access. false if the user does not.</returns>
        bool VerifyPlayerAccess(ulong playerID, int agentID);
    }
}
