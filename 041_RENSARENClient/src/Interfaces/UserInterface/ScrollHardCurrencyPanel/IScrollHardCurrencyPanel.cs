/*
 * Declares a scrollable hard currency panel fed by a hard currency shop view model and the UI
 * context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollHardCurrencyPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollHardCurrencyPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IHardCurrencyShopViewModel viewModel, IUIContext uiContext);
    }
}
