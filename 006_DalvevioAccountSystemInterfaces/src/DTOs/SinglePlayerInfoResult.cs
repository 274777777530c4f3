using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One identity's entries of a player info lookup, or its error in Code and Message.
	/// </summary>
	[DataOnlyObject]
	public sealed class SinglePlayerInfoResult : AResult {
		public System.Guid IdentityHash { get; set; }
		public System.Collections.Generic.List<PlayerInfoData> PlayerInfo { get; set; }
	}

}
