/*
 * Keeps the player's inventory in observable collections for data-bound UI while also serving the
 * inventory-controller interface. The constructor copies the given inventory's item ids and turns
 * each id that also appears in the static shell list into a shell entry with amount 1. Items are
 * added and removed directly in the item list. AddShell goes through GetShell, which creates a
 * zero-amount entry on first use, and marks the shell as unseen when its amount was zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    public class ObservableInventoryController : IInventoryController, IInventoryViewModel
    {
        private readonly IUniqueItemMetadataExtractor mMetadataExtractor;
        private readonly IEnumerable<ulong> mStaticShellData;
        private readonly ObservableCollection<ulong> mItems;
        private readonly ObservableCollection<IObservableInventoryItem> mShells;
        private readonly IObservableCollection<ulong> mUnseenChanges;

        public IObservableCollection<IObservableInventoryItem> Shells
        {
            get
            {
         
                return mShells;
            }
        }

        public IObservableCollection<ulong> UnseenChanges
        {
            get
            {
                return mUnseenChanges;
            }
        }


        public IObservableCollection<ulong> Items
        {
            get
            {
                return mItems;
            }
        }

        public ObservableInventoryController(RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory inventory, IUniqueItemMetadataExtractor metadataExtractor, IEnumerable<ulong> staticShellData)
        {
            mMetadataExtractor = metadataExtractor;
            mStaticShellData = staticShellData;
       
       
            mItems = new ObservableCollection<ulong>(inventory.Items.ToList());
            mShells = new ObservableCollection<IObservableInventoryItem>(ToObservable(inventory));
            // Starts empty; only AddShell fills it, with ids of shells whose amount rises from
            // zero.
            mUnseenChanges = new ObservableCollection<ulong>(new HashSet<ulong>());
        }
        
        public void RemoveItem(ulong id)
        {
            // Only the plain item list changes; shell entries and their amounts stay as they are.
            mItems.Remove(id);
        }

        public void AddShell(ulong shellId, string reason)
        {
            Logger.Info("ObservableInventoryController.AddShell(): shellId: {0}", shellId);

            var shell = GetShell(shellId);
            // Example: for a new id, GetShell returns amount 0, so the id is recorded as unseen
            // and the amount becomes 1. A second call finds 1, skips the unseen list and sets 2.
            if(shell.Amount.Value <=0)
                mUnseenChanges.Add(shellId);
            shell.UpdateAmount(shell.Amount.Value + 1);
        }

        /// <summary>
        /// Hands out the same observable list rather than a copy, so callers see later adds and
        /// removals.
        /// </summary>
        IEnumerable<ulong> IInventoryController.Items { get { return mItems; } }

        /// <summary>
        /// A fresh inventory of the current items; changes to it do not reach this controller.
        /// </summary>
        RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory IInventoryController.Inventory { get { return new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory { Items = mItems.ToList() }; } }

        public void AddItem(ulong itemId)
        {
            // Does not touch shells or unseen changes, even if the id is a shell.
            mItems.Add(itemId);
        }

        private List<IObservableInventoryItem> ToObservable(RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory inventory)
        {
            // Intersect yields each matching id once, so duplicate ids in the inventory still give
            // a single shell with amount 1.
            var shells = inventory.Items.Intersect(mStaticShellData, new AotCompatibleComparer<ulong>());
            return shells.Select(i => (IObservableInventoryItem)new ObservableInventoryItem(i, 1)).ToList();
        }
        
        public IObservableInventoryItem GetShell(ulong shellId)
        {
            // Adding a missing entry first ensures that Single below finds a match; it still
            // throws if two entries share the id.
            if(mShells.All(s => s.Id != shellId))
                mShells.Add(new ObservableInventoryItem(shellId, 0));
            return mShells.Single(s => s.Id == shellId);
        }
    }
}
