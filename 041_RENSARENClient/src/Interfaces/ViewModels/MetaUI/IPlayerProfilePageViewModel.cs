/*
 * Profile page holding untyped object content, observable empty and remaining-slot flags, and add
 * and remove calls.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IPlayerProfilePageViewModel
	{
		IObservableCollection<object> Content { get; }
        IObservableValue<bool> IsEmpty { get; }
        IObservableValue<bool> HasRemainingSlots { get; }
		void Add(object item);

		void Remove(object item);
	}
}
