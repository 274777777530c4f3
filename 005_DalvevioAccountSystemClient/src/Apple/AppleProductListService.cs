/*
 * Builds the purchasable product list by asking the account system for the game's iOS products,
 * then asking StoreKit for those Apple ids, and combining the two.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.AccountSystem.Client.Apple
{
	public sealed class AppleProductListService : IAppleProductListService
	{
		private SessionContext SessionContext
		{
			get;
			set;
		}
		
		internal AppleProductListService(SessionContext sessionContext)
		{
			SessionContext = sessionContext;
		}

		public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
		{
			// The chain runs in order: server products, then StoreKit data for their ids, then the
			// merge into a read-only collection.
			return SessionContext.Static.AccountSystemWebCommunication.GetProducts(SessionContext.SessionHash, SessionContext.Static.GameName, Interfaces.Platform.AppleIos)
				.Then(accountSystemProducts =>
				{
					return SessionContext.StoreKitWrapper.RequestProductData(accountSystemProducts.Select(x => x.AppleProductId).ToList())
						.Then(storeKitProducts => SetProductList(accountSystemProducts, storeKitProducts));
				})
				.Then(inAppProducts => new Promise<ReadOnlyCollection<IInAppProduct>>().Set(new ReadOnlyCollection<IInAppProduct>(inAppProducts)))
			;
		}

		private IPromise<List<IInAppProduct>> SetProductList(IEnumerable<ProductResult> accountSystemProducts, IEnumerable<AppleProduct> appleProducts)
		{
			// An inner join on the Apple id. Products found on only one side are dropped, for
			// example if the server lists A and B but StoreKit returns only A, the list holds one
			// product. Duplicate ids on either side give repeated entries.
			IEnumerable<IInAppProduct> inAppProducts = accountSystemProducts.Join(appleProducts,
				accountProduct => accountProduct.AppleProductId,
				appleProduct => appleProduct.ProductIdentifier,
				(accountProduct, appleProduct) => CreateInAppProduct(accountProduct, appleProduct));
				
			return new Promise<List<IInAppProduct>>().Set(inAppProducts.ToList());
		}

		private static IInAppProduct CreateInAppProduct(ProductResult product, AppleProduct appleProduct)
		{
			// Price, formatted price, currency and country come from StoreKit, and the remaining
			// fields from the account system.
			return new InAppProduct
			{
				CliffChips = product.CliffChips,
				Description = product.Description,
				AppleProductId = product.AppleProductId,
				Id = product.ProductId,
				Name = product.Name,
				Price = appleProduct.Price,
				FormattedPrice = appleProduct.FormattedPrice,
				Currency = appleProduct.CurrencyCode,
				Country = appleProduct.CountryCode
			};
		}
	}
}
