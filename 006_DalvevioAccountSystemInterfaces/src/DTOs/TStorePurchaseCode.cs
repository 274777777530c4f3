/*
 * Outcomes of TStore purchase handling; members are numbered implicitly in declaration order,
 * starting with Ok as 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	[PublicAPI]
	public enum TStorePurchaseCode {

		Ok,
		WrongProductId,
		AppKeyDoesNotDescribeGame,
		NoAppIdFound,
		TransactionNotFound,
		ReceiptValidationFailure,
		NoPendingTransactions,
		TransactionInformationIsMissing,
		TransactionCanceled,
		InvalidProductDescription

	}

}
