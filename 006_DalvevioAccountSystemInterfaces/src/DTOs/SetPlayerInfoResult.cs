using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Code tells whether the server took the player info.
	/// </summary>
	[DataOnlyObject]
	public sealed class SetPlayerInfoResult : AResult {
	}

}
