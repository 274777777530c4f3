/*
 * Exposes the hard-currency balance and calls that move the balance display to the front or back.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IBalanceViewModels {
        IHardCurrencyBalanceViewModel HardCurrency { get; }
        void MoveToFront();
        void MoveToBack();
    }
}
