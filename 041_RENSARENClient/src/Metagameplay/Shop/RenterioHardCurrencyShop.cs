/*
 * Opens the hard-currency shop in a browser window by evaluating JavaScript in the hosting page
 * with the configured URL. A null or empty URL shows a localized error dialog instead.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using UnityEngine;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.Metagameplay.Shop
{
	public class RenterioHardCurrencyShop : IHardCurrencyShop
	{
		#region constructor
		
		public RenterioHardCurrencyShop(string shopUrl)
		{
			mShopUrl = shopUrl;
		}
		
		#endregion
		
		#region Operations
		public void OpenHardCurrencyShop(IBuyFlowUserInterfaceFactory uiFactory)
		{
			if(string.IsNullOrEmpty(mShopUrl))
			{
				uiFactory.CreateNotification(CreateErrorDialogContent(LocalizationManager.Instance.TranslateText("OkDialogue_BuyError_NotAvailable")));
				return;
			}
			
			// Backslashes are doubled before quotes are escaped, so the backslashes added in front
			// of single quotes are not doubled again, and the URL stays inside the single-quoted
			// JavaScript string; for example a'b becomes a\'b.
			string escapedUrl = mShopUrl.Replace("\\", "\\\\").Replace("'", "\\'");
			Application.ExternalEval(string.Format("window.open('{0}','AErena Shop')", escapedUrl));
		}
		
		#endregion
		
		#region Helper
		
		static OkDialogViewModel CreateErrorDialogContent(string message)
		{
			return new OkDialogViewModel(
				LocalizationManager.Instance.TranslateText("OkDialogue_DefaultErrorTitle"),
				message,
				LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton"),
				delegate() {});
		}

		#endregion
		
		#region members
		
		private readonly string mShopUrl;
		#endregion
	}
	
}
