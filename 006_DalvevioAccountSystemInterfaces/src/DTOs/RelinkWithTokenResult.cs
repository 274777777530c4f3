using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to a relink with a linking token.
	/// </summary>
	[DataOnlyObject]
	public sealed class RelinkWithTokenResult : IServerResult {
		public RelinkWithTokenResultCode Code { get; set; }
		public string Message { get; set; }
	}

}
