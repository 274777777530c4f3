#region

using System.Collections.ObjectModel;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client {
	/// <summary>
	/// The attribute sits above the doc comment, so the summary is not attached to the interface;
	/// moving the attribute below it would attach it.
	/// </summary>
	[PublicAPI]
	/// <summary>
	/// Interface IInAppPurchaseService
	/// </summary>
	public interface IInAppPurchaseService {
		/// <summary>
		/// Gets the product list.
		/// </summary>
		/// <returns>IPromise&lt;ReadOnlyCollection&lt;IInAppProduct&gt;&gt;.</returns>
		IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList();

		/// <summary>
		/// Purchases the product within the account system library.  They must be purchased through Account System so their account is
		/// credited and the purchase is recorded.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <returns>IPromise&lt;PurchaseResult&gt;.</returns>
		IPromise<PurchaseResult> Purchase( IInAppProduct product );

		/// <summary>
		/// Finalizes all pending purchases; shown with no doc comment and no return value, so
		/// callers cannot wait on it.
		/// </summary>
		void FinalizeAll();
	}
}
