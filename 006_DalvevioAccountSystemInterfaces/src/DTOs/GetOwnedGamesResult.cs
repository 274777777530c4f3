using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The games owned by the Steam account linked to the identity.
	/// </summary>
	[DataOnlyObject]
	public sealed class GetOwnedGamesResult : AResult {
		public AppOwnershipInfo[] OwnedGames { get; set; }
	}

}
