/*
 * Keeps extra parameters per account or character so they can be merged into later events about
 * that same entity. Add records or clears entries and Get hands back a copy. Both reach a
 * per-entity store through a string key made from the target's entity type and id. Global targets
 * cannot be augmented.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.Core.Compatibility.Collections;
    using Dalvevio.Core.Compatibility.Functional;

    internal sealed class EventAugmentationDictionary : IEventAugmentationDictionary
    {
        private readonly CachingDictionary<string, Dictionary<string, object>> mAugmentation;

        public EventAugmentationDictionary()
        {
            // The factory gives each new entity key its own empty dictionary whose keys ignore
            // case, so "Level" and "level" name one entry.
            mAugmentation = new CachingDictionary<string, Dictionary<string, object>>(
                entityId => new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase));
        }

        public void Add([NotNull] IEventTarget eventTarget, [NotNull] IEnumerable<KeyValuePair<string, object>> dataEntries)
        {
            if (eventTarget == null)
            {
                throw new ArgumentNullException("eventTarget");
            }
            
            // Global targets are rejected here; an event with a Global target keeps both its
            // account and character ids null.
            if (eventTarget.EntityType == DataMiningEntityType.Global)
            {
                throw new ArgumentException("DataMiningEntityType.Global not supported");
            }
            
            if (dataEntries == null)
            {
                throw new ArgumentNullException("dataEntries");
            }

            var key = BuildKey(eventTarget);
            var augmentationForEntity = mAugmentation.Get(key);

            // Per entry, a null value deletes the key and any other value replaces it, e.g. stored
            // {score=1} plus {score=null, rank=2} leaves {rank=2}.
            foreach (var kvp in dataEntries)
            {
                if (!augmentationForEntity.ContainsKey(kvp.Key))
                {
                    augmentationForEntity.Add(kvp.Key, kvp.Value);
                }

                if (kvp.Value == null)
                {
                    augmentationForEntity.Remove(kvp.Key);
                }
                else
                {
                    augmentationForEntity[kvp.Key] = kvp.Value;
                }
            }
        }

        private static string BuildKey(IEventTarget eventTarget)
        {
            // Concatenates the enum text and the id, e.g. Account with "42" gives "Account42".
            return eventTarget.EntityType + eventTarget.EntityId;
        }

        public Dictionary<string, object> Get([NotNull] IEventTarget eventTarget)
        {
            if (eventTarget == null)
            {
                throw new ArgumentNullException("eventTarget");
            }

            var key = BuildKey(eventTarget);
            // ToDictionary builds a new dictionary, so callers may add to or overwrite the result
            // without changing the stored augmentation.
            var result = mAugmentation
                .Get(key)
                .ToDictionary(
                    x => x.Key, 
                    x => x.Value, 
                    StringComparer.InvariantCultureIgnoreCase);

            return result;
        }
    }
}
