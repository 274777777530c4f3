using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One game-specific key and its value, as stored by SetPlayerInfo.
	/// </summary>
	[DataOnlyObject]
	public sealed class PlayerInfoData {
		public string Key { get; set; }
		public string Value { get; set; }
	}

}
