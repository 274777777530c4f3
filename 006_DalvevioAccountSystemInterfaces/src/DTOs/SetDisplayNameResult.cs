using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The display name the server kept for the identity, which callers put in their cache.
	/// </summary>
	[DataOnlyObject]
	public sealed class SetDisplayNameResult : AResult {
		public System.Guid IdentityHash { get; set; }
		public string CurrentDisplayName { get; set; }
	}

}
