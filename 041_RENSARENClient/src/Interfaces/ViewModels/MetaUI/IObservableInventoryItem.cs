/*
 * Inventory item with a fixed id, an observable amount and an UpdateAmount method.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IObservableInventoryItem
	{
		ulong Id { get; }
	    IObservableValue<int> Amount { get; }

		void UpdateAmount(int amount);
	}
}
