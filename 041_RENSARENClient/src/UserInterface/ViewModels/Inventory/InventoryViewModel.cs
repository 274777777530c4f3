/*
 * Builds the view model for an entity's whole inventory. At construction it creates one
 * SlotsViewModel per entry in the entity's SlotsComponent, passes each the registry, owner and
 * inventory system, and keeps them in an observable collection for binding. Update forwards to
 * every slot, and Dispose hands the collection to DisposeAll. The set of slots is fixed once
 * construction ends.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
	public class InventoryViewModel : IInventoryViewModel
	{
		private readonly Entity mEntity;
		private readonly IVisualEntityRegistry mRegistry;
		private readonly IGenericVisualEntity mVisualEntity;

	    private readonly IInventorySystem mInventorySystem;

		public InventoryViewModel(IVisualEntityRegistry registry, IGenericVisualEntity visualEntity, IInventorySystem inventorySystem)
		{
		    mInventorySystem = inventorySystem;
			mVisualEntity = visualEntity;
			mRegistry = registry;
			Slots = new ObservableCollection<ISlotsViewModel>(new List<ISlotsViewModel>());
		    // The entity must be set before Init runs, because Init looks up its SlotsComponent.
		    mEntity = mVisualEntity.Entity;

            Init();
		}
        


        public IObservableCollection<ISlotsViewModel> Slots { get; }

		public void Dispose()
		{
			Slots.DisposeAll();
		}

		private void Init()
		{
		    SlotsComponent slotsComp;
            // An entity without a SlotsComponent ends up with an empty Slots collection rather
            // than an error.
            if(mEntity.TryGetComponent(out slotsComp))
            {
                foreach(var key in slotsComp.Slots.Keys)
                {
                    var slot = slotsComp.Slots[key];

					var slotViewModel = new SlotsViewModel(slot, mRegistry, mVisualEntity, mInventorySystem);
                    Slots.Add(slotViewModel);
                }
            }
		}

		public void Update()
		{
			foreach (var slot in Slots)
			{
				// Each slot rebuilds its own item list, so this refreshes the whole inventory
				// display.
				slot.Update();
			}
		}
	}
}
