/*
 * Tracks the visual entities of a turn-based mission through a registry handed in at construction,
 * and keeps characters in turn slots built from a slot assignment. Every add or remove changes the
 * registry first, then the turn slots, and raises the matching event last, so listeners see the
 * finished state. The turn slots are null until InitializeTurnSlots runs. AddCharacter and
 * StartNextTurn need that call to have happened, while RemoveEntity simply skips the slots without
 * it. Lookups, per-player queries and enumeration go straight to the registry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.Client.Visualization.Agents
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    using VisualEntityDespawnedEventArgs = RENSAREN.Client.Interfaces.Visualization.Agents.VisualEntityDespawnedEventArgs;

    /// <summary>
    /// Keeps the mission's visual entities in the registry it is given and the characters in their
    /// turn slots, and tells listeners when cores and characters come and go.
    /// </summary>
    public class VisualEntityManager : IVisualEntityManager
    {
        private readonly Interfaces.Visualization.Agents.IVisualEntityRegistry mRegistry;
        /// <summary>
        /// Replaced on every InitializeTurnSlots call and null before the first one.
        /// </summary>
        private TurnSlots mTurnSlots;

        public VisualEntityManager(Interfaces.Visualization.Agents.IVisualEntityRegistry registry)

        {
            mRegistry = registry;
        }

        public event EventHandler<CoreSpawnedEventArgs> OnCoreSpawned;
        public event EventHandler<AgentSpawnedEventArgs> OnCharacterSpawned;
        public event EventHandler<VisualEntityDespawnedEventArgs> OnEntityDespawned;
        public event EventHandler OnTurnSlotsInitialized;

        /// <summary>
        /// Null until InitializeTurnSlots has run.
        /// </summary>
        public ITurnSlots TurnSlots
        {
            get { return mTurnSlots; }
        }

        /// <summary>
        /// A second call starts fresh slots, so assignments made in the old slots are no longer
        /// reached through this manager, and the event fires again.
        /// </summary>
        public void InitializeTurnSlots(SlotAssignmentInfo slotAssignmentInfo)
        {
            mTurnSlots = new TurnSlots(slotAssignmentInfo);
            if (OnTurnSlotsInitialized != null)
                OnTurnSlotsInitialized(this, EventArgs.Empty);
        }

        public void StartNextTurn()
        {
            // Throws if InitializeTurnSlots has not run yet, because the slots are still null.
            mTurnSlots.StartNextTurn();
        }

        public void AddCore(IVisualCore visualCore)
        {
            mRegistry.AddVisualEntity(visualCore);
            if (OnCoreSpawned != null)
                OnCoreSpawned(this, new CoreSpawnedEventArgs(visualCore));
        }

        /// <summary>
        /// Needs InitializeTurnSlots to have run. The entity is registered before its slot is
        /// assigned, so if the assignment fails the entity stays registered and no event is raised.
        /// </summary>
        public void AddCharacter(IVisualAgent visualAgent, int turnSlot)
        {
            mRegistry.AddVisualEntity(visualAgent);
            mTurnSlots.AssignCharacter(visualAgent, turnSlot);
            if (OnCharacterSpawned != null)
                OnCharacterSpawned(this, new AgentSpawnedEventArgs(visualAgent));
        }

        /// <summary>
        /// The registry disposes the entity; listeners get it afterwards, out of the registry but
        /// with its id and player still readable.
        /// </summary>
        public void RemoveEntity(int visualEntityId)
        {
            // Looked up before the registry removes it, because the despawn event carries this
            // entity object.
            var entity = mRegistry[visualEntityId];
            var agent = entity as IVisualAgent;
            // Only agents sit in turn slots. A core or any other entity, or a mission whose slots
            // are not set up yet, skips this step.
            if (agent != null && mTurnSlots != null)
                mTurnSlots.RemoveCharacter(agent);

            mRegistry.RemoveVisualEntity(visualEntityId);
            if (OnEntityDespawned != null)
                OnEntityDespawned(this, new VisualEntityDespawnedEventArgs(entity));
        }

        public IEnumerable<IVisualEntity> GetEntitiesControlledByPlayer(ulong playerID)
        {
            return mRegistry.GetAgentsControlledByPlayer(playerID);
        }

        /// <summary>
        /// The core is found through the agent's player and not through the agent itself, so every
        /// agent of one player maps to the same core.
        /// </summary>
        public IVisualEntity GetSourceCore(IVisualEntity agent)
        {
            return mRegistry.GetCoreForPlayer(agent.PlayerID);
        }

        public IVisualEntity GetSourceCore(int agentId)
        {
            // The id is resolved through the registry first; the lookup by player then works as
            // above.
            return GetSourceCore(mRegistry[agentId]);
        }

        public bool Exists(int agentID)
        {
            return mRegistry.Exists(agentID);
        }

        public IVisualEntity this[int entityId]
        {
            get { return mRegistry[entityId]; }
        }

        public IEnumerator<IVisualEntity> GetEnumerator()
        {
            return mRegistry.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
