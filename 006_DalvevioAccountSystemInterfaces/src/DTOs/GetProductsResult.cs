using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The products the game sells on the asked platform.
	/// </summary>
	[DataOnlyObject]
	public sealed class GetProductsResult : AResult {
		public System.Collections.Generic.List<ProductResult> Products { get; set; }
	}

}
