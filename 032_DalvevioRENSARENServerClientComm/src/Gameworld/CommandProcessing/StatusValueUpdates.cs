/*
 * Collects status value modifications per entity, keeping them in the order they were added. Add
 * creates an entity's list on its first modification and appends to it afterwards; the enumerable
 * overload just adds its items one by one. Enumeration yields one pair per entity that has
 * received at least one modification. Each pair exposes the stored list itself as a read-only
 * sequence, not a copy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public class StatusValueUpdates : IEnumerable<KeyValuePair<Entity, IEnumerable<StatusValueModification>>>
    {
        private readonly Dictionary<Entity, List<StatusValueModification>> mStatusValueUpdates = new Dictionary<Entity, List<StatusValueModification>>();

        public IEnumerator<KeyValuePair<Entity, IEnumerable<StatusValueModification>>> GetEnumerator()
        {
            // Each pair carries the internal list typed as IEnumerable, so holders of a pair see
            // later additions to that entity.
            return mStatusValueUpdates.Select(u => new KeyValuePair<Entity, IEnumerable<StatusValueModification>>(u.Key, u.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Reads the dictionary directly, so it throws KeyNotFoundException for an entity that has
        /// no modifications.
        /// </summary>
        public IEnumerable<StatusValueModification> this[Entity entity] => mStatusValueUpdates[entity];

        /// <summary>
        /// An empty sequence adds nothing and creates no entry for the entity.
        /// </summary>
        public void Add(Entity entity, IEnumerable<StatusValueModification> modifications)
        {
            foreach (var modification in modifications)
            {
                Add(entity, modification);
            }
        }

        public void Add(Entity entity, StatusValueModification modification)
        {
            List<StatusValueModification> entityModifications;
            if (!mStatusValueUpdates.TryGetValue(entity, out entityModifications))
            {
                entityModifications = new List<StatusValueModification>();
                mStatusValueUpdates[entity] = entityModifications;
            }
            entityModifications.Add(modification);
        }
    }
}
