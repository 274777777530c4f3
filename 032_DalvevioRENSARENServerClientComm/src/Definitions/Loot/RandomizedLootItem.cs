/*
 * Two loot elements that hand out modified copies instead of stored definitions.
 * RandomizedLootItemReference instantiates the EntityTemplate found under Id in EntityDefinitions
 * and passes the copy through each randomizer in list order. RandomizedLootItems<T> does the same
 * for every item that its wrapped LootElement resolves to. All randomizers receive the same
 * parameters, including its random number generator.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class RandomizedLootItemReference : ILootElement<EntityTemplate> {
        public int Id { get; set; }

        public List<ILootElementRandomizer<EntityTemplate>> Randomizers { get; set; }

        [UsedImplicitly]
        public RandomizedLootItemReference() {
            Randomizers = new List<ILootElementRandomizer<EntityTemplate>>();
        }

        public List<EntityTemplate> Resolve(ILootTableParameters paramters) {
            var entityTemplate = paramters.StaticData.GameData.EntityDefinitions[Id].Instantiate() as EntityTemplate;

            // Randomizers run in list order on the same copy, so a later randomizer sees the
            // values left by earlier ones.
            foreach (var randomizer in Randomizers) {
                randomizer.Randomize(entityTemplate, paramters);
            }

            return new List<EntityTemplate>(new[] {entityTemplate});
        }
    }

    public class RandomizedLootItems<T> : ILootElement<T>
        where T : IInstantiable {
        /// <summary>
        /// Inner element whose results are instantiated and randomized. It has no default, so it
        /// must be set before Resolve is called.
        /// </summary>
        public ILootElement<T> LootElement;
        public List<ILootElementRandomizer<T>> Randomizers { get; set; }

        [UsedImplicitly]
        public RandomizedLootItems() {
            Randomizers = new List<ILootElementRandomizer<T>>();
        }

        /// <summary>
        /// This is an explicit interface implementation, so Resolve can only be called through an
        /// ILootElement&lt;T&gt; reference.
        /// </summary>
        List<T> ILootElement<T>.Resolve(ILootTableParameters parameters) {
            var unprocessedLootItems = LootElement.Resolve(parameters);
            var processedLootItems = new List<T>();

            foreach (var lootItem in unprocessedLootItems) {
                // Randomizers act on the object that Instantiate returns, not on the item the
                // inner element resolved to. The where constraint on T is what makes Instantiate
                // available.
                var clonedItem = (T)lootItem.Instantiate();
                foreach (var randomizer in Randomizers) {
                    randomizer.Randomize(clonedItem, parameters);
                }
                processedLootItems.Add(clonedItem);
            }

            return processedLootItems;
        }
    }
}
