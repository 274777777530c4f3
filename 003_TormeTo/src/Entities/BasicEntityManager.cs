using System.Collections.Generic;
using TormeTo.Collections;

namespace TormeTo.Entities
{
    /// <summary>
    /// Keeps the entities a peer knows by their id. Thread safe; iterating works on a copy.
    /// </summary>
    public class BasicEntityManager
    {
        private readonly ThreadSafeMap<ulong, BasicEntity> entities;

        public BasicEntityManager()
        {
            entities = new ThreadSafeMap<ulong, BasicEntity>();
        }

        /// <summary>
        /// An entity already known under the same id is replaced.
        /// </summary>
        public void addBasicEntity(BasicEntity e)
        {
            entities.add(e.getId(), e);
        }

        /// <summary>
        /// Null when no entity has this id.
        /// </summary>
        public BasicEntity getBasicEntity(ulong id)
        {
            return entities.get(id);
        }

        /// <summary>
        /// Removes the entity only if it is the one registered under its id.
        /// </summary>
        public void removeEntity(BasicEntity e)
        {
            if (entities.get(e.getId()) == e)
            {
                entities.remove(e.getId());
            }
        }

        /// <summary>
        /// Moves the entity from its old id to the new one and remembers the old id on it.
        /// </summary>
        public void replaceEntity(ulong oldId, BasicEntity e, ulong newId)
        {
            if (entities.get(oldId) == e)
            {
                entities.remove(oldId);
            }
            e.addReplaced(oldId);
            entities.add(newId, e);
        }

        public IEnumerable<BasicEntity> getEntityIterator()
        {
            return entities.getValueIterator();
        }
    }
}
