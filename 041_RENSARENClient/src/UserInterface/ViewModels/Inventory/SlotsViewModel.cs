/*
 * Mirrors one inventory slot for the UI. Update refreshes the size and rebuilds the item list by
 * fetching each item's existing view model from the visual entity registry. It also sets Hide when
 * the slot is empty and configured to hide. The constructor runs Update once, so a new instance is
 * already filled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
	public class SlotsViewModel : ISlotsViewModel
	{
		private readonly Slot mSlot;
		private readonly IVisualEntityRegistry mRegistry;
		private readonly IGenericVisualEntity mOwnerVisualEntity;
		private readonly IObservableVariable<int> mSize;
		private readonly IObservableVariable<bool> mHide;
		private readonly Entity mOwner;
        private readonly IInventorySystem mInventorySystem;



        public SlotsViewModel(Slot slot, IVisualEntityRegistry registry, IGenericVisualEntity owner, IInventorySystem inventorySystem)
		{
			mOwnerVisualEntity = owner;
			mRegistry = registry;
			mSlot = slot;
            // Seeded with InventorySize, then overwritten by GetSize in the first Update call.
            mSize = new ObservableVariable<int>(mSlot.InventorySize);
            Items = new ObservableCollection<IInventoryItemViewModel>(new List<IInventoryItemViewModel>());
			mHide = new ObservableBool(false);
		    mOwner = mOwnerVisualEntity.Entity;
		    mInventorySystem = inventorySystem;
			Update();
		}

		/// <summary>
		/// Only empties Items; the item view models come from the registry's visual entities and
		/// are not disposed here.
		/// </summary>
		public void Dispose()
		{
			Items.Clear();
		}

		public Slot Slot
		{
			get { return mSlot; }
		}

		public IGenericVisualEntity OwnerVisualEntity
		{
			get { return mOwnerVisualEntity; }
		}

		public IObservableCollection<IInventoryItemViewModel> Items { get; }

		public IObservableValue<int> Size
		{
			get { return mSize; }
		}

		public IObservableValue<bool> Hide
		{
			get { return mHide; }
		}



		public void Update()
		{
			mSize.Value = mSlot.GetSize();
			// Clearing first keeps repeated calls from adding items twice.
			Items.Clear();
			foreach (var item in mSlot.Items)
			{
				IVisualInventoryItemEntity visualInventoryItemEntity;

				if (mRegistry.TryGet(item.Id, out visualInventoryItemEntity))
				{
				    var viewModel = visualInventoryItemEntity.ItemViewModel;
                    // A two-slot item's view model is added only once per slot, even if the slot
                    // lists it twice. Each added model is also updated.
                    if (viewModel.IsTwoSlotItem == false || (viewModel.IsTwoSlotItem && !Items.Contains(viewModel)))
					{
						Items.Add(viewModel);
						viewModel.Update();
					}
				}
				else
				{
					// An item with no registered visual entity is skipped with a logged error
					// rather than shown.
					Logger.Default.Error(string.Format("{0}.{1}(): No viewmodel for {2} found", "SlotsViewModel", "Update", item));
				}
			}

            // Hide is true only when no item was added and the slot has HideIfEmpty set; an empty
            // slot without that flag stays shown.
            mHide.Value = Items.Any() == false && mSlot.HideIfEmpty == true;
            
		}
	}
}
