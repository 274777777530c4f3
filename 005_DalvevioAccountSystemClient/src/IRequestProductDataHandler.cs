/*
 * Declares a product-data request handler whose Promise holds the product list, set up through
 * StartOrAttach, while ProductListReceived takes the StoreKit event reply.
 */
#region

using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client {
	public interface IRequestProductDataHandler
	{
		Promise<List<AppleProduct>> Promise { get; }
		bool StartOrAttach( Promise<List<AppleProduct>> promise );
		void ProductListReceived( object sender, StoreKitProductArgs e );
	}
}
