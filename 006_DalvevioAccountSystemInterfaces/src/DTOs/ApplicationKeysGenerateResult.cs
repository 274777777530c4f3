using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The app key the server made.
	/// </summary>
	[DataOnlyObject]
	public sealed class ApplicationKeysGenerateResult : AResult {
		public System.Guid AppKey { get; set; }
	}

}
