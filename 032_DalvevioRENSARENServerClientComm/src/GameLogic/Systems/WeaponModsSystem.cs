/*
 * Whenever an inventory item is added or removed and the event's entity has a weapon definition,
 * publishes a visualization item that updates the weapon mods for that entity.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class WeaponModsSystem :
        IEventListener<InventoryItemAddedEvent>,
        IEventListener<InventoryItemRemovedEvent>,
        IGameworldSystem
    {
        private readonly IGameworldInstance mGameworldInstance;

        public WeaponModsSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void On(InventoryItemAddedEvent eventData)
        {
            UpdateWeaponModsIfNecessary(eventData.Entity);
        }

        private void UpdateWeaponModsIfNecessary(Entity entity)
        {
            WeaponDefinitionComponent weaponDefinition;

            // Entities without a WeaponDefinitionComponent are ignored; both the add handler and
            // the remove handler pass through this same check.
            if (entity.TryGetComponent(out weaponDefinition))
            {
                mGameworldInstance.VisualizationPublisher.Publish(
                    mGameworldInstance.VisualizationItemFactory.CreateUpdateWeaponModsVisualizationItem(entity));
            }
        }

        public void On(InventoryItemRemovedEvent eventData)
        {
            UpdateWeaponModsIfNecessary(eventData.Entity);
        }
    }
}
