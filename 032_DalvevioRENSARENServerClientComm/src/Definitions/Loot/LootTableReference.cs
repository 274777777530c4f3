/*
 * Loot element that delegates to another loot table. It looks up LootTables[Reference] in the
 * static game data and resolves it with the same parameters, including the same random number
 * generator. This lets tables nest and share sub-tables.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class LootTableReference : ILootElement<EntityTemplate> {
        public int Reference { get; set; }

        [UsedImplicitly]
        public LootTableReference() {
        }

        public LootTableReference(int reference) {
            Reference = reference;
        }

        public List<EntityTemplate> Resolve(ILootTableParameters parameters) {
            var subCollection = new List<EntityTemplate>();
            // Resolution recurses into the referenced table, so references must not form a cycle,
            // either directly or through other tables.
            var result = parameters.StaticData.GameData.LootTables[Reference].Resolve(parameters);
            // The results are copied into a new list, so the caller gets a list separate from the
            // one the nested table returned.
            subCollection.AddRange(result);
            return subCollection;
        }
    }
}
