/*
 * Implements IHardCurrencyShop with an OpenHardCurrencyShop that does nothing: no screen, no
 * notification, and the UI factory is never used.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;

namespace RENSAREN.Client.Metagameplay.Shop
{
	internal class NullHardCurrencyShop : IHardCurrencyShop
	{
		#region public interface
			
		public void OpenHardCurrencyShop(IBuyFlowUserInterfaceFactory uiFactory)
		{
		}
		
		#endregion
	}
}
