/*
 * Loot element that resolves to one CriticalHit, looked up by Id in the static game data's
 * CriticalHits collection. It returns that value as a one-item list, so it can be combined with
 * the other loot elements.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class CriticalHitItem : ILootElement<CriticalHit> {
        public int Id { get; set; }

        /// <summary>
        /// The parameterless constructor is marked as used implicitly because it is created through
        /// reflection.
        /// </summary>
        [UsedImplicitly]
        public CriticalHitItem() {
        }

        public List<CriticalHit> Resolve(ILootTableParameters parameters) {
            var armorDefinition = parameters.StaticData.GameData.CriticalHits[Id];
            return new List<CriticalHit> {armorDefinition};
        }
    }
}
