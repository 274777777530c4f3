/*
 * Publishes the soft-currency amount and whether it is shown in front, with calls to move it front
 * or back.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
	public interface ISoftCurrencyBalanceViewModel
	{
        IObservableValue<bool> DisplayInFront { get; }
        IObservableValue<int> SoftCurrency { get; }
		void MoveToFront();
		void MoveToBack();
	}
}
