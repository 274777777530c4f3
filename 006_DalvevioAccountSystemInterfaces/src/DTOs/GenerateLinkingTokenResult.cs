using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The token that links another platform's login to this identity; null when none was made.
	/// </summary>
	[DataOnlyObject]
	public sealed class GenerateLinkingTokenResult : AResult {
		public string Token { get; set; }
	}

}
