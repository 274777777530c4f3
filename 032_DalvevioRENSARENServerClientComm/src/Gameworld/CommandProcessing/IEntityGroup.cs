/*
 * A group of entities that can be enumerated directly and exposes an ID, an AI-control flag and
 * the ids of its human players. Members is a HashSet, so an entity appears in it at most once.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public interface IEntityGroup : IEnumerable<Entity>
    {
        int ID { get; }
        bool IsAIControlled { get; }
        HashSet<Entity> Members { get; }

        IEnumerable<int> HumanPlayers { get; }

        void Add(Entity entity);

        bool Contains(Entity entity);

        void Remove(Entity entity);

        IEnumerable<Entity> GetActiviatableMembers();

        bool EntityBelongsToGroup(Entity entity);
    }
}
