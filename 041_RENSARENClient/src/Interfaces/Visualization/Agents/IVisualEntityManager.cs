/*
 * Holds a mission's visual entities, enumerable as a whole and indexed by int id, and declares
 * events for spawned cores and characters and for despawned entities. It also owns the turn slots:
 * InitializeTurnSlots builds them from a slot assignment, OnTurnSlotsInitialized announces this,
 * and StartNextTurn moves on.
 */
using System;
using System.Collections.Generic;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualEntityManager : IEnumerable<IVisualEntity>
    {
        event EventHandler<CoreSpawnedEventArgs> OnCoreSpawned;
        event EventHandler<AgentSpawnedEventArgs> OnCharacterSpawned;

        event EventHandler<VisualEntityDespawnedEventArgs> OnEntityDespawned;

        event EventHandler OnTurnSlotsInitialized;
        ITurnSlots TurnSlots { get; }
        void InitializeTurnSlots(SlotAssignmentInfo slotAssignmentInfo);
        void StartNextTurn();

        void AddCore(IVisualCore visualCore);
        /// <summary>
        /// Characters are added together with a turn slot, while cores are added without one.
        /// </summary>
        void AddCharacter(IVisualAgent visualAgent, int turnSlot);
        void RemoveEntity(int visualEntityId);

        IEnumerable<IVisualEntity> GetEntitiesControlledByPlayer(ulong playerID);


        /// <summary>
        /// GetSourceCore has two overloads, one taking an entity and one taking that entity's int
        /// id.
        /// </summary>
        IVisualEntity GetSourceCore(IVisualEntity agent);
        IVisualEntity GetSourceCore(int agentId);

        bool Exists(int agentID);
        IVisualEntity this[int entityId] { get; }
    }
}
