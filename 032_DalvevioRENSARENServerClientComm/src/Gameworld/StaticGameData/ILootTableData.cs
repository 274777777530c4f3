/*
 * Enumerable set of loot tables, each an identifiable loot item over entity templates. Tables are
 * looked up by id through the indexer or TryGet, whose bool result reports whether the id exists.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface ILootTableData : IEnumerable<IIdentifiableLootItem<EntityTemplate>>
    {
        IIdentifiableLootItem<EntityTemplate> this[int id] { get; }

        bool TryGet(int id, out IIdentifiableLootItem<EntityTemplate> lootTable);
    }
}
