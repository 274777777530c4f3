/*
 * Lists the hard-currency packages in an observable collection for binding.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency {
    public interface IHardCurrencyShopViewModel {
        IObservableCollection<IHardCurrencyPackageViewModel> Packages { get; }
    }
}
