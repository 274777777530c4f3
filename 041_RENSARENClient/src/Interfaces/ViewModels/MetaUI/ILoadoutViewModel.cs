/*
 * Loadout model: observable shells, characters and ship, a shell lookup by id, and an
 * observable-variable validity flag.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface ILoadoutViewModel
	{
        IObservableCollection<IObservableInventoryItem> Shells { get; }

		IObservableCollection<IObservableLoadoutAgent> Characters { get; }

		IObservableValue<IObservableLoadoutAgent> Ship { get; }

		IObservableInventoryItem GetShell(ulong shellId);

	    IObservableVariable<bool> IsValid { get; }
	}
}
