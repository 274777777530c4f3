/*
 * Loot element that resolves to the EntityTemplate stored under Id in the static game data's
 * EntityDefinitions. It returns that template as a one-item list.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class LootItemReference : ILootElement<EntityTemplate> {
        public int Id { get; set; }

        [UsedImplicitly]
        public LootItemReference() {
        }

        public List<EntityTemplate> Resolve(ILootTableParameters paramters) {
            // There is no Instantiate call here, unlike in RandomizedLootItemReference, which
            // instantiates the definition before randomizing it.
            var armorDefinition = paramters.StaticData.GameData.EntityDefinitions[Id];
            return new List<EntityTemplate>{armorDefinition};
        }
    }
}
