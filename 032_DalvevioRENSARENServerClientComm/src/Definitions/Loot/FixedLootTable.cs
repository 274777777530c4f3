/*
 * Loot table that drops every inner element every time. Resolve asks each entry in InnerElements
 * to resolve with the same parameters and concatenates the results in insertion order. Elements
 * are added through the Add overloads, either as ready-made loot elements or as item ids wrapped
 * in a LootItemReference.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using FullSerializer;
using JsonFx.Json;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    [JsonIgnoreIEnumerable]
    [fsIgnoreIEnumberable]
    public class FixedLootTable<T> : IIdentifiableLootItem<T> {
        [UsedImplicitly]
        public int Id { get; set; }

        /// <summary>
        /// Public list of children. Its order decides the order of the items Resolve returns.
        /// </summary>
        public List<ILootElement<T>> InnerElements = new List<ILootElement<T>>();

        [UsedImplicitly]
        public FixedLootTable() {
        }

        public FixedLootTable(int id) {
            Id = id;
        }

        public System.Collections.IEnumerator GetEnumerator() {
            return InnerElements.GetEnumerator();
        }

        public List<T> Resolve(ILootTableParameters parameters) {
            // Each child is resolved once per call, so any random choices in nested tables are
            // rolled again on every call. An empty table yields an empty list.
            return InnerElements.SelectMany(e => e.Resolve(parameters)).ToList();
        }

        public void Add(params ILootElement<T>[] elements) {
            InnerElements.AddRange(elements);
        }

        public void Add(int itemId) {
            // The double cast through object compiles for any T. At run time it succeeds when T is
            // EntityTemplate, and for an unrelated T it throws InvalidCastException.
            InnerElements.Add((ILootElement<T>)(object)new LootItemReference {
                Id = itemId
                });
        }

        public string InternalName { get; set; }
    }
}
