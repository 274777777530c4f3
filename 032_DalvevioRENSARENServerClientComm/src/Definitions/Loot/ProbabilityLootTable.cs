/*
 * Loot table whose entries drop independently of each other. Resolve walks Entries in order and
 * skips any entry whose Condition fails. For each remaining entry it draws one random number and
 * resolves that entry's LootElement when Probability is at least the draw. One call can therefore
 * drop several entries or none. The Add overloads wrap a probability around either a loot element
 * or an item id.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using FullSerializer;
using JsonFx.Json;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    [JsonIgnoreIEnumerable]
    [fsIgnoreIEnumberable]
    public class ProbabilityLootTable<T> : IIdentifiableLootItem<T> {
        [UsedImplicitly]
        public List<ProbabilityLootEntry<T>> Entries { get; set; } = new List<ProbabilityLootEntry<T>>();

        [UsedImplicitly]
        public ProbabilityLootTable() {
        }

        public ProbabilityLootTable(int id) {
            Id = id;
        }

        public System.Collections.IEnumerator GetEnumerator() {
            return Entries.GetEnumerator();
        }

        [UsedImplicitly]
        public int Id { get; set; }

        public List<T> Resolve(ILootTableParameters parameters) {
            var returns = new List<T>();

            foreach (var lootEntry in Entries) {
                if (lootEntry.Condition.IsFulfilledBy(parameters)) {
                    var probability = lootEntry.Probability;
                    // The draw happens only after the condition passes, so failing entries use up
                    // no random numbers. Reordering these checks would change which numbers later
                    // entries receive.
                    var random = parameters.RandomNumberGenerator.GetRandomDouble();

                    // With Probability 0.25, a draw of 0.1 drops the entry and a draw of 0.3 does
                    // not. A draw equal to the probability also drops it, because the test is >=.
                    if (probability >= random) {
                        var result = lootEntry.LootElement.Resolve(parameters);
                        returns.AddRange(result);
                    }
                }
            }

            return returns;
        }

        public void Add(ProbabilityLootEntry<T> entry) {
            Entries.Add(entry);
        }

        public void Add(float probability, ILootElement<T> entry) {
            Entries.Add(new ProbabilityLootEntry<T> {Probability = probability, LootElement = entry});
        }

        public void Add(float probability, int itemId) {
            // Same cast as FixedLootTable.Add(int): it works when T is EntityTemplate and throws
            // InvalidCastException at run time for an unrelated T.
            Entries.Add(new ProbabilityLootEntry<T> {Probability = probability, LootElement = (ILootElement<T>)(object)new LootItemReference {Id = itemId}});
        }

        public string InternalName { get; set; }
    }
}
