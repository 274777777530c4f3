using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The session opened by a mobile device login.
	/// </summary>
	[DataOnlyObject]
	public sealed class AuthenticateMobileDeviceResult : AResult {
		public System.Guid SessionHash { get; set; }
	}

}
