/*
 * Opens the hard-currency shop screen through the buy-flow UI factory, with at most one screen
 * open at a time. Each call asks the view-model factory for a shop view model. A null result shows
 * a localized error notification instead. Otherwise a screen is created, filled with the shop and
 * balance view models and shown, and its Hidden event clears the stored reference so a later call
 * can open a fresh one.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyScene;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.Metagameplay.Shop
{
	public class DefaultHardCurrencyShop : IHardCurrencyShop
	{
		#region constructor
		
		public DefaultHardCurrencyShop(IMetaGameplayViewmodelFactory metaGameplayViewModelFactory)
		{
			mMetaGameplayViewModelFactory = metaGameplayViewModelFactory;
		}
		
		#endregion
		
		#region public interface
		
		public void OpenHardCurrencyShop(IBuyFlowUserInterfaceFactory uiFactory)
		{
			IHardCurrencyShopViewModel hardCurrencyShopViewModel = mMetaGameplayViewModelFactory.CreateHardCurrencyShopViewModel();
			
			if(hardCurrencyShopViewModel != null)
			{
				// A call made while a screen is still open does nothing, because mShop is only
				// reset by the Hidden handler.
				if(mShop == null)
				{
					mShop = uiFactory.CreateHardCurrencyShop();
				
					mShop.Hidden += () => mShop = null;
					
					mShop.SetData(
						hardCurrencyShopViewModel,
						mMetaGameplayViewModelFactory.CreateBalanceViewModels());
					mShop.Show();
				}
			}
			else
			{
				uiFactory.CreateNotification(CreateErrorDialogContent(LocalizationManager.Instance.TranslateText("OkDialogue_BuyError_NotAvailable")));
			}
		}
		
		#endregion
		
		#region private helper

		
		/// <summary>
		/// Builds an OK dialog with a localized title and button text, and pressing OK runs an
		/// empty action.
		/// </summary>
		static OkDialogViewModel CreateErrorDialogContent(string message)
		{
			return new OkDialogViewModel(
				LocalizationManager.Instance.TranslateText("OkDialogue_DefaultErrorTitle"),
				message,
				LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton"),
				delegate() {});
		}

		#endregion
		
		#region private members
		
		readonly IMetaGameplayViewmodelFactory mMetaGameplayViewModelFactory;
		IHardCurrencyScene mShop;
					
		#endregion
	}
}
