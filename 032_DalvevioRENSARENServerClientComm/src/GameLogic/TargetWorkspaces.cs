/*
 * Set of target entities, each paired with its own EntityCalculationWorkspace. A workspace is
 * created when its entity is first added and is kept until Clear.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class TargetWorkspaces : IEnumerable<KeyValuePair<Entity, EntityCalculationWorkspace>>
    {
        readonly Dictionary<Entity, EntityCalculationWorkspace> mTargets = new Dictionary<Entity, EntityCalculationWorkspace>();

        public int AvailableTargets
        {
            get { return mTargets.Count; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an entity that was never added, so check with Contains
        /// first.
        /// </summary>
        public EntityCalculationWorkspace this[Entity entity]
        {
            get { return mTargets[entity]; }
        }

        public IEnumerator<KeyValuePair<Entity, EntityCalculationWorkspace>> GetEnumerator()
        {
            return mTargets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the dictionary's live key collection, which changes with later AddTarget or
        /// Clear calls.
        /// </summary>
        public IEnumerable<Entity> GetTargets()
        {
            return mTargets.Keys;
        }

        /// <summary>
        /// Adding the same entity again keeps its existing workspace rather than resetting it.
        /// </summary>
        public void AddTarget(Entity entity)
        {
            if (mTargets.ContainsKey(entity))
                return;

            mTargets[entity] = new EntityCalculationWorkspace(entity);
        }

        /// <summary>
        /// Unlike a direct dictionary lookup, a null entity yields false instead of throwing.
        /// </summary>
        public bool Contains(Entity entity)
        {
            return entity != null && mTargets.ContainsKey(entity);
        }

        public void Clear()
        {
            mTargets.Clear();
        }
    }
}
