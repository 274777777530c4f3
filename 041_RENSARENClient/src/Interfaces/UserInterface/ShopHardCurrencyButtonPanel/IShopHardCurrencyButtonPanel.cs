/*
 * Declares a hard currency shop button panel that is set up with a callback opening the hard
 * currency shop and with a UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopHardCurrencyButtonPanel
{
    public interface IShopHardCurrencyButtonPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(Action openHardCurrencyShop, IUIContext uiContext);
    }
}
