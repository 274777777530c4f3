/*
 * Publishes the hard-currency balance and whether it is shown in front, with calls to request a
 * balance update and to move the display front, back or to the absolute back.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
	public interface IHardCurrencyBalanceViewModel
	{
        IObservableValue<int> HardCurrencyBalance { get; }
        IObservableValue<bool> DisplayHardcurrencyInFront { get; }
		void InvokeHardCurrencyBalanceUpdate();
		void MoveToFront();
		void MoveToBack();
        void MoveToAbsoluteBack();
    }
}
