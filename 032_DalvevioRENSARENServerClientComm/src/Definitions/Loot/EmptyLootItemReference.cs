/*
 * Loot element that ignores its parameters and always resolves to an empty list of EntityTemplate,
 * so a table slot can deliberately drop nothing.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class EmptyLootItemReference : ILootElement<EntityTemplate> {
        [UsedImplicitly]
        public EmptyLootItemReference() {
        }

        public List<EntityTemplate> Resolve(ILootTableParameters paramters) {
            // Each call returns a new list, so a caller that adds to the result does not affect
            // later calls.
            return new List<EntityTemplate>();
        }
    }
}
