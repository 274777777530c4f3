/*
 * Steam currencies and purchase codes, plus SteamPurchaseResult, which pairs one SteamPurchaseCode
 * with a message as an IServerResult.
 */
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Numbering starts at 1, so the default value 0 names no currency.
	/// </summary>
	public enum SteamCurrency {

		EUR = 1,
		GBP = 2,
		RUB = 3,
		USD = 4,
		BRL = 5

	}

	public enum SteamPurchaseCode {

		Ok = 0,
		Error,
		NoPublisherKeyFound,
		OrderNotFound,
		SteamApiError,
		WrongSteamId,
		WrongProductId,
		AppKeyDoesNotDescribeGame,
		UnknownCurrency,
		NotAuthorized

	}

	/// <summary>
	/// The back end's answer to each Steam purchase stage.
	/// </summary>
	[DataOnlyObject]
	public sealed class SteamPurchaseResult : IServerResult {
		/// <summary>
		/// A new result reads as Ok until this is set, because Ok is 0.
		/// </summary>
		public SteamPurchaseCode Code { get; set; }
		public string Message { get; set; }
	}

}
