using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to a committed Google Play purchase. AlreadyPurchased means
	/// the items were delivered before, so the purchase may be consumed all the same.
	/// </summary>
	[DataOnlyObject]
	public sealed class GooglePurchaseResult : IServerResult {
		public GooglePurchaseCode Code { get; set; }
		public string Message { get; set; }
	}

}
