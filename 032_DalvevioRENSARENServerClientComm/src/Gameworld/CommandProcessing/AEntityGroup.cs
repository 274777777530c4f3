/*
 * A named, numbered group of entities that can be flagged as AI-controlled. All members live in
 * one hash set, so adding an entity twice keeps one copy and removing an absent entity does
 * nothing. Enumeration and Members both read that same set. Subclasses decide which members can
 * act, which human players own the group, and whether a given entity belongs to it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public abstract class AEntityGroup : IEntityGroup
    {
        private readonly HashSet<Entity> mMembers = new HashSet<Entity>();

        public abstract IEnumerable<int> HumanPlayers { get; }

        public IEnumerator<Entity> GetEnumerator()
        {
            return mMembers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int ID { get; set; }

        public bool IsAIControlled { get; set; }

        public virtual void Add(Entity entity)
        {
            mMembers.Add(entity);
        }

        public virtual bool Contains(Entity entity)
        {
            return mMembers.Contains(entity);
        }

        public virtual void Remove(Entity entity)
        {
            mMembers.Remove(entity);
        }

        public HashSet<Entity> Members => mMembers;

        public abstract IEnumerable<Entity> GetActiviatableMembers();

        public abstract bool EntityBelongsToGroup(Entity entity);
        public string Name { get; set; }
    }
}
