/*
 * Navigable view model with an observable ExtensionSlots float, a template extension-slot value
 * and a description.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
	public interface IInventoryItemAdditionalSlotsViewModel : INavigableViewModel
	{
		IObservableValue<float> ExtensionSlots { get; }
		float TemplateExtensionSlots { get; }
		string Description { get; }
	}
}
