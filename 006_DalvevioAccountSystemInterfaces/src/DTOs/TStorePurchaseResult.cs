using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to each TStore purchase stage. TransactionId is the order
	/// made by stage one, which stage two and the cancel call send back.
	/// </summary>
	[DataOnlyObject]
	public sealed class TStorePurchaseResult : IServerResult {
		public TStorePurchaseCode Code { get; set; }
		public string Message { get; set; }
		public int TransactionId { get; set; }
	}

}
