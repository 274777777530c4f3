/*
 * Declares how Apple transaction data is passed to the account system, either one transaction or a
 * whole list per call.
 */
#region

using System.Collections.Generic;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IAccountSystemInternalClient {
		void AddTransactionsToAccountSystem( AppleTransactionData transaction );
		void AddTransactionsToAccountSystem( List<AppleTransactionData> transactions );

	}
}
