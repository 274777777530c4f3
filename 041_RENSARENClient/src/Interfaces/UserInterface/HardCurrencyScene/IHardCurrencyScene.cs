/*
 * Declares the hard currency scene contract, configured with a hard currency shop view model and
 * the balance view models.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;

namespace RENSAREN.Client.Interfaces.UserInterface.HardCurrencyScene
{
	public interface IHardCurrencyScene : IUserInterfaceScene
	{
		void SetData( IHardCurrencyShopViewModel viewModel, IBalanceViewModels balanceViewModels );
	}
}
