using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Code tells whether the Facebook account was linked to the session's identity.
	/// </summary>
	[DataOnlyObject]
	public sealed class FacebookLinkResult : AResult {
	}

}
