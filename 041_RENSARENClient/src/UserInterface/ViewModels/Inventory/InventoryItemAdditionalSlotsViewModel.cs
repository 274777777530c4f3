/*
 * Exposes an inventory item's extra slot count to the UI. When the entity has an
 * ItemVisualStateComponent, a StatusValueModifierObserver over its AdditionalSpaceModifier feeds
 * the current and template values; without that component both read as zero.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.State;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
	public class InventoryItemAdditionalSlotsViewModel : InventoryItemViewModel, IInventoryItemAdditionalSlotsViewModel
	{
		private StatusValueModifierObserver mAdditionalSpaceObserver;

		public InventoryItemAdditionalSlotsViewModel(Entity entity, IGameworldInstance instance) : base(entity, instance.StaticData)
		{
			if (entity.TryGetComponent(out ItemVisualStateComponent entityItem))
				mAdditionalSpaceObserver = new StatusValueModifierObserver(entity, instance.StaticData, 262348, StatusValueModifierObserverPolicy.Default, entityItem.AdditionalSpaceModifier);
		}

		public override void Dispose()
		{
			mAdditionalSpaceObserver?.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Without an observer, each read returns a new zero-valued variable, so a binding to it
		/// never sees an update.
		/// </summary>
		public IObservableValue<float> ExtensionSlots => mAdditionalSpaceObserver?.CurrentValue ?? new ObservableVariable<float>(0);
		public float TemplateExtensionSlots => mAdditionalSpaceObserver?.TemplateValue ?? 0;
	}
}
