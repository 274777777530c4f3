/*
 * Chooses and builds the item shop controller that the client uses. A fake controller built from
 * the static data takes priority. Otherwise the pay-to-play flag picks between two real
 * controllers. Both get the same catalogue service setup and the achievement container from the
 * static metagameplay data, and differ only in the proxy wrapper placed around that service.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using Dalvevio.Shop.Unity;
using Dalvevio.UnityWeb;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Shop.Clients.Game;

namespace RENSAREN.Client.Metagameplay.Shop
{
	public static class ItemShopServiceFactory
	{
		#region public interface
		
		public static IItemShopController CreateService(
			string catalogueServiceUrl,
			string baseConfiguration,
			bool isFakeService,
			IStaticData staticData,
			UniWebRequestFactory webRequestFactory,
			ISynchronizationContext synchronizationContext,
			bool usePayToPlayService)
		{
			// isFakeService is checked first, so usePayToPlayService has no effect when it is
			// true.
			if(isFakeService)
			{
				return new FakeItemShopController(staticData);
			}
			else
			{
				if(usePayToPlayService)
				{
					return CreatePayToPlayService(
						catalogueServiceUrl,
						baseConfiguration,
						webRequestFactory,
						synchronizationContext,
						staticData.StaticMetagameplayData.Achievements);
				}
				else
				{
					// baseConfiguration reaches the helpers as their gameIdentifier parameter and
					// is passed on to CatalogueServiceFactory.Create.
					return CreateRealService(
						catalogueServiceUrl,
						baseConfiguration,
						webRequestFactory,
						synchronizationContext,
						staticData.StaticMetagameplayData.Achievements);
				}
			}
		}
		
		#endregion
		
		#region private helper
		
		static ItemShopController CreateRealService(
			string catalogueServiceUrl,
			string gameIdentifier,
			UniWebRequestFactory webRequestFactory,
			ISynchronizationContext synchronizationContext,
			AchievementContainer achievements)
		{
			var	catalogueService = CatalogueServiceFactory.Create(
				catalogueServiceUrl,
				gameIdentifier,
				webRequestFactory, 
				synchronizationContext);
			
			// Wraps the catalogue service in CatalogueServiceProxyContainment, while
			// CreatePayToPlayService builds the same service but wraps it in
			// PayToPlayCataloguServiceProxyContainment.
			return new ItemShopController(new CatalogueServiceProxyContainment(catalogueService), achievements);
		}
		
		static ItemShopController CreatePayToPlayService(
			string catalogueServiceUrl,
			string gameIdentifier,
			UniWebRequestFactory webRequestFactory,
			ISynchronizationContext synchronizationContext,
			AchievementContainer achievements)
		{
			var	catalogueService = CatalogueServiceFactory.Create(
				catalogueServiceUrl,
				gameIdentifier,
				webRequestFactory, 
				synchronizationContext);
			
			return new ItemShopController(new PayToPlayCataloguServiceProxyContainment(catalogueService), achievements);
		}
		#endregion
	}
}
