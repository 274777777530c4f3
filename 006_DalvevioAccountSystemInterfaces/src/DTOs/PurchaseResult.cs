using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The outcome of a whole in-app purchase, made by the purchase services once the store and
	/// the back end have both answered.
	/// </summary>
	[DataOnlyObject]
	public sealed class PurchaseResult {
		public PurchaseResultCode Code { get; set; }
	}

}
