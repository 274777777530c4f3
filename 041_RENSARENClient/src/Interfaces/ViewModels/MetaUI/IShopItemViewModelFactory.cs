/*
 * Builds a shop item view model from a shop item, its achievement data and the hard-currency
 * balance view model it is given.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IShopItemViewModelFactory
    {
        IShopItemViewModel Create(ShopItem item, IAchievementData achievementData, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel);
    }
}
