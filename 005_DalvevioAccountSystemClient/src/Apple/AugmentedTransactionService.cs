/*
 * Pairs Apple transactions with product data so they can be posted as purchases. An empty list
 * skips the product fetch. Otherwise each transaction is matched to the product with the same
 * Apple id, and the server product id, currency and price are taken from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Client.Apple
{
	/// <summary>
	/// Combines the transaction id and receipt with the matched product's server id, currency and
	/// price.
	/// </summary>
	[DataOnlyObject]
	public sealed class AugmentedTransaction
	{
		public string TransactionIdentifier
		{
			get;
			set;
		}

		public int ProductId
		{
			get;
			set;
		}

		public string Currency
		{
			get;
			set;
		}

		public string Price
		{
			get;
			set;
		}

		public string Receipt
		{
			get;
			set;
		}
	}

	public sealed class AugmentedTransactionService : IAugmentedTransactionService
	{
		private readonly IAppleProductListService mAppleProductListService;
		private readonly IAugmentedTransactionUtilities mTransactionUtilities;

		public AugmentedTransactionService(IAppleProductListService appleProductListService, IAugmentedTransactionUtilities transactionUtilities)
		{
			mTransactionUtilities = transactionUtilities;
			mAppleProductListService = appleProductListService;
		}

		public IPromise<IEnumerable<AugmentedTransaction>> AugmentTransactions(List<AppleTransactionData> transactions)
		{
			// An empty list resolves at once to an empty sequence without requesting products.
			if (transactions.Count != 0)
			{
				return mAppleProductListService.GetProductList()
						.ForwardTo(products => mTransactionUtilities.AugmentTransactions(transactions, products));
			}

			return new Promise<IEnumerable<AugmentedTransaction>>().Set(Null.Enumerable<AugmentedTransaction>());
		}
	}
	public sealed class AugmentedTransactionUtilities : IAugmentedTransactionUtilities
	{
		public IEnumerable<AugmentedTransaction> AugmentTransactions(IEnumerable<AppleTransactionData> transactions, IEnumerable<IInAppProduct> products)
		{
			// Single throws if no product or more than one product has the transaction's Apple id.
			// The Select is lazy, so that exception comes when the result is enumerated, as in the
			// internal client's loop, not when this method returns.
			return transactions.Select(transaction => new { transaction, product = products.Single(x => ((InAppProduct)x).AppleProductId == transaction.ProductIdentifier) }).Select(tr => 
				new AugmentedTransaction 
				{ 
					TransactionIdentifier = tr.transaction.TransactionIdentifier,
					ProductId = ((InAppProduct)tr.product).Id,
					Currency = tr.product.Currency.ToString(CultureInfo.InvariantCulture),
					Price = tr.product.Price,
					Receipt = tr.transaction.Base64EncodedTransactionReceipt
				}
			);
		}
	}
}
