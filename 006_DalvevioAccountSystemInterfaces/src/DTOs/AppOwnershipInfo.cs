using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One game that the linked Steam account owns.
	/// </summary>
	[DataOnlyObject]
	public sealed class AppOwnershipInfo {
		public uint AppId { get; set; }
	}

}
