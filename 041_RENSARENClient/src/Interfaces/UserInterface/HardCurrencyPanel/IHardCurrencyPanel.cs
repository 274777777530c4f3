/*
 * Declares a hard currency panel contract with two setup calls. SetData takes a shop-opening
 * callback, the balance and UI context. SetLevelUpData takes the balance, a level-up title panel
 * and an update dispatcher instead.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.HardCurrencyPanel
{
	public interface IHardCurrencyPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(Action openHardCurrencyShop, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, IUIContext uiContext);

		void SetLevelUpData(IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher);
	}
}
