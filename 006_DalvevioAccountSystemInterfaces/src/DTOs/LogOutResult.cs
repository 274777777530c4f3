using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Code tells whether the session was ended.
	/// </summary>
	[DataOnlyObject]
	public sealed class LogOutResult : AResult {
	}

}
