using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One identity's display name; CurrentDisplayName is null when none is set.
	/// </summary>
	[DataOnlyObject]
	public sealed class GetDisplayNameResult : AResult {
		public System.Guid IdentityHash { get; set; }
		public string CurrentDisplayName { get; set; }
	}

}
