using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The session opened by an e-mail and password login.
	/// </summary>
	[DataOnlyObject]
	public sealed class DalvevioAuthenticateResult : AResult {
		public System.Guid SessionHash { get; set; }
	}

}
