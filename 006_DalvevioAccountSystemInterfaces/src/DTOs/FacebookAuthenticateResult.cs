using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The session opened by a Facebook login.
	/// </summary>
	[DataOnlyObject]
	public sealed class FacebookAuthenticateResult : AResult {
		public System.Guid SessionHash { get; set; }
	}

}
