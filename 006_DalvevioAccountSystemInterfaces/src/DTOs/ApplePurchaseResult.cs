using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to an App Store receipt.
	/// </summary>
	[DataOnlyObject]
	public sealed class ApplePurchaseResult : IServerResult {
		public ApplePurchaseCode Code { get; set; }
		public string Message { get; set; }
	}

}
