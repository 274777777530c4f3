/*
 * Declares an asynchronous source of the in-app product list, delivered as a read-only collection.
 */
#region

using System.Collections.ObjectModel;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IAppleProductListService {
		IPromise< ReadOnlyCollection< IInAppProduct > > GetProductList();
	}
}
