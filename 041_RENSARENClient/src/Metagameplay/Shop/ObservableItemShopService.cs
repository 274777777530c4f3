/*
 * Exposes one named catalogue of the item shop in two forms: raw shop items for the shop service
 * interface, and item view models for the UI. Both go through the item controller on every read of
 * Items. The view-model form forwards the raw result into a new promise and maps each item through
 * the view-model factory, together with the shared hard-currency balance view model.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Metagameplay.Shop
{
	public class ObservableItemShopService :
		RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.IItemShopService, 
		RENSAREN.Client.Interfaces.ViewModels.MetaUI.IItemShopViewModel
	{
		#region constructor
		
		public ObservableItemShopService(
			IItemShopController itemShopController,
			IShopItemViewModelFactory shopItemViewModelFactory,
			IAchievementServiceAdapter achievementService,
			string catalogueName,
			Client.Interfaces.ViewModels.MetaUI.Content.IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel)
		{
			mItemShopController = itemShopController;
			mShopItemViewModelFactory = shopItemViewModelFactory;
			mAchievementService = achievementService;
			mCatalogueName = catalogueName;
			mHardCurrencyBalanceViewModel = hardCurrencyBalanceViewModel;
		}
		
		#endregion
		
		#region Item service interface
		
		public IPromise<IEnumerable<ServerClientCommons.Interfaces.Metagameplay.Shop.ShopItem>> Items
		{
			// The result is not cached, so each read makes a new GetItemsForCatalogue call with
			// the catalogue name fixed at construction.
			get { return mItemShopController.GetItemsForCatalogue(mCatalogueName); }
		}
		
		#endregion
		
		#region Model view Model pattern
		
		IPromise<IEnumerable<IShopItemViewModel>> IItemShopViewModel.Items
		{
			get
			{
				var itemsPromise = new Promise<IEnumerable<IShopItemViewModel>>();
		
				// The LINQ query is deferred, so view models are created when the forwarded
				// sequence is enumerated, and again on each further enumeration.
				Items.ForwardTo(itemsPromise, 
					p => from item in p select CreateViewModel(item));
		
				return itemsPromise;
			}
		}
		#endregion
		
		#region private helper
		
		private IShopItemViewModel CreateViewModel(ServerClientCommons.Interfaces.Metagameplay.Shop.ShopItem item)
		{
			// Each view model gets the item's own required achievement and the same balance view
			// model instance.
			return mShopItemViewModelFactory.Create(item,item.RequiredAchievement ,mHardCurrencyBalanceViewModel);
		}
		#endregion
		
		#region private members
		
		private readonly IItemShopController mItemShopController;
		private readonly IShopItemViewModelFactory mShopItemViewModelFactory;
		private readonly IAchievementServiceAdapter mAchievementService;
		private readonly string mCatalogueName;
		private readonly Client.Interfaces.ViewModels.MetaUI.Content.IHardCurrencyBalanceViewModel mHardCurrencyBalanceViewModel;
		
		#endregion
	}
}
