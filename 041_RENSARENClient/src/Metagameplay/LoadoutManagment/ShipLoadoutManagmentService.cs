/*
 * Turns generic loadout calls into the metagameplay controller's ship calls.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Metagameplay.LoadoutManagment
{
    public class ShipLoadoutManagmentService : ILoadoutManagmentService
    {
        readonly IMetaGameplayController mMetaGameplayController;

        public ShipLoadoutManagmentService(IMetaGameplayController metaGameplayController) {
            mMetaGameplayController = metaGameplayController;
        }

        /// <summary>
        /// The old ship is not passed on; the replacement is just adding the new ship, the same
        /// call SetItemInLoadout makes.
        /// </summary>
        public void ReplaceItemInLoadout(ulong oldItem, ulong newItem) {
            mMetaGameplayController.AddShipToLoadout(newItem);
        }

        public void SetItemInLoadout(ulong newItem) {
            mMetaGameplayController.AddShipToLoadout(newItem);
        }

        /// <summary>
        /// Only the skin reaches the controller; the item id plays no part in which ship gets it.
        /// </summary>
        public void SetSkinForItem(ulong item, ulong skin) {
            mMetaGameplayController.SetShipSkin(skin);
        }

        /// <summary>
        /// Removal always throws InvalidOperationException, and inside a composite service this
        /// also ends the loop at this service.
        /// </summary>
        public void RemoveItemFromLoadout(ulong oldItem) {
            throw new InvalidOperationException();
        }
    }
}
