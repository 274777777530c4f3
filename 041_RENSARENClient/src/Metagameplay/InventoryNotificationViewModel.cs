using System;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Categories = RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs.Categories;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// Follows the inventory's unseen changes and sorts them into the loadout's categories
    /// (champions, ships and the four shell kinds), so every badge is set while at least one of its
    /// items is unseen and cleared once the last one is seen.
    /// </summary>
    public class InventoryNotificationViewModel : IInventoryNotificationViewModel
    {
        private readonly IInventoryViewModel mInventoryViewModel;
        private readonly IStaticGameData mStaticGameData;

        private readonly ObservableBool mHasInventoryChanges = new ObservableBool(false);
        private readonly ObservableBool mHasChampionChanges = new ObservableBool(false);
        private readonly ObservableBool mHasShipChanges = new ObservableBool(false);
        private readonly ObservableBool mHasAttackShellChanges = new ObservableBool(false);
        private readonly ObservableBool mHasSupportShellChanges = new ObservableBool(false);
        private readonly ObservableBool mHasAetherShellChanges = new ObservableBool(false);
        private readonly ObservableBool mHasTrickShellChanges = new ObservableBool(false);

        public IObservableValue<bool> HasInventoryChanges { get { return mHasInventoryChanges; } }
        public IObservableValue<bool> HasChampionChanges { get { return mHasChampionChanges; } }
        public IObservableValue<bool> HasShipChanges { get { return mHasShipChanges; } }
        public IObservableValue<bool> HasAttackShellChanges { get { return mHasAttackShellChanges; } }
        public IObservableValue<bool> HasSupportShellChanges { get { return mHasSupportShellChanges; } }
        public IObservableValue<bool> HasAetherShellChanges { get { return mHasAetherShellChanges; } }
        public IObservableValue<bool> HasTrickShellChanges { get { return mHasTrickShellChanges; } }

        public InventoryNotificationViewModel(IInventoryViewModel inventoryViewModel, IStaticGameData staticGameData)
        {
            mInventoryViewModel = inventoryViewModel;
            mStaticGameData = staticGameData;

            mInventoryViewModel.UnseenChanges.ItemAdded += OnUnseenChangesChanged;
            mInventoryViewModel.UnseenChanges.ItemRemoved += OnUnseenChangesChanged;
            mInventoryViewModel.UnseenChanges.CollectionUpdated += UpdateFlags;
            // The changes that are unseen already count from the start.
            UpdateFlags();
        }

        private void OnUnseenChangesChanged(ulong id)
        {
            UpdateFlags();
        }

        /// <summary>
        /// Recounts all unseen ids on every change, so an id that leaves clears its badge only when
        /// no other id of the same category is still unseen.
        /// </summary>
        private void UpdateFlags()
        {
            var unseen = mInventoryViewModel.UnseenChanges.ToList();

            mHasInventoryChanges.Value = unseen.Count > 0;
            mHasChampionChanges.Value = unseen.Any(id => mStaticGameData.Characters.Any(c => c.Id == id));
            mHasShipChanges.Value = unseen.Any(id => mStaticGameData.Cores.Any(c => c.Id == id));
            mHasAttackShellChanges.Value = unseen.Any(id => IsShellOfCategory(id, Categories.AetherShellAttack));
            mHasSupportShellChanges.Value = unseen.Any(id => IsShellOfCategory(id, Categories.AetherShellSupport));
            mHasAetherShellChanges.Value = unseen.Any(id => IsShellOfCategory(id, Categories.AetherShellAether));
            mHasTrickShellChanges.Value = unseen.Any(id => IsShellOfCategory(id, Categories.AetherShellTrick));
        }

        private bool IsShellOfCategory(ulong id, int category)
        {
            return mStaticGameData.AetherShells.Any(s => s.Id == id && s.Category.Id == (ulong)category);
        }

        public void Dispose()
        {
            mInventoryViewModel.UnseenChanges.ItemAdded -= OnUnseenChangesChanged;
            mInventoryViewModel.UnseenChanges.ItemRemoved -= OnUnseenChangesChanged;
            mInventoryViewModel.UnseenChanges.CollectionUpdated -= UpdateFlags;
        }
    }
}
