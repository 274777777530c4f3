/*
 * Result codes for vendor operations and vendor refunds, each numbered implicitly from Success as
 * 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	[PublicAPI]
	public enum VendorOperationsResultCode {

		Success = 0,
		Duplicate,
		VendorGameNotFound,
		InvalidSignature,
		GameNotFound,
		UserNotFound,
		InvalidGameId,
		ParentalControl,
		RequestExpired

	}

	/// <summary>
	/// Names shared with VendorOperationsResultCode carry the same numbers; for example,
	/// RequestExpired is 8 in both.
	/// </summary>
	[PublicAPI]
	public enum VendorRefundOperationsResultCode {

		Success = 0,
		TransactionNotFound,
		VendorGameNotFound,
		InvalidSignature,
		GameNotFound,
		NotEnoughCliffchips,
		InvalidGameId,
		AlreadyRefunded,
		RequestExpired

	}

}
