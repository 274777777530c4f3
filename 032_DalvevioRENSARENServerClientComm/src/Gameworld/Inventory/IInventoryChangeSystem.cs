using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
    /// <summary>
    /// Tracks which entities were looted into multi-loot inventories.
    /// </summary>
    public interface IInventoryChangeSystem : IEventSystemInterest
    {
        /// <summary>
        /// Register changes in a given inventory entity that is multi lootable, which means there could
        /// be other entities that got looted from.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="lootedEntities"></param>
        void Register(Entity entity, IEnumerable<Entity> lootedEntities);

        /// <summary>
        /// True if lootedEntity was registered for the multi-loot entity.
        /// </summary>
        bool HasLootedEntity(Entity multiLoot, Entity lootedEntity);
    }
}
