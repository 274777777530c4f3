using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to a logged canceled Google Play purchase.
	/// </summary>
	[DataOnlyObject]
	public sealed class GoogleLogCanceledPurchaseResult : IServerResult {
		public GoogleLogCanceledPurchaseCode Code { get; set; }
		public string Message { get; set; }
	}

}
