/*
 * Forwards every loadout change to a fixed set of loadout services, so one caller can update
 * several loadouts through a single ILoadoutManagmentService.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay.LoadoutManagment
{
    public class CompositeLoadoutManagmentService : ILoadoutManagmentService
    {
        readonly List<ILoadoutManagmentService> mManagers;

        /// <summary>
        /// The services are copied into a list once, and every call reaches them in the order they
        /// were passed in.
        /// </summary>
        public CompositeLoadoutManagmentService(params ILoadoutManagmentService[] managmentServices) {
            mManagers = managmentServices.ToList();
        }

        /// <summary>
        /// If a service throws, the loop stops there and the services after it get no call; this
        /// holds for each forwarding method.
        /// </summary>
        public void ReplaceItemInLoadout(ulong oldItem, ulong newItem) {
            foreach(var manager in mManagers) {
                manager.ReplaceItemInLoadout(oldItem, newItem);
            }
        }

        public void SetItemInLoadout(ulong newItem) {
            foreach(var manager in mManagers) {
                manager.SetItemInLoadout(newItem);
            }
        }

        public void SetSkinForItem(ulong item, ulong skin) {
            foreach(var manager in mManagers) {
                manager.SetSkinForItem(item, skin);
            }
        }

        public void RemoveItemFromLoadout(ulong oldItem) {
            foreach(var manager in mManagers) {
                manager.RemoveItemFromLoadout(oldItem);
            }
        }
    }
}
