/*
 * One loadout slot holding its entry as an observable variable of the given type.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout
{
	public interface ILoadoutSlotViewModel<TViewModel>
	{
		IObservableVariable<TViewModel> Entry { get; }
	}
}
