using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One entry per identity found; callers split them by WasSuccessful().
	/// </summary>
	[DataOnlyObject]
	public sealed class GetPlayerInfoResult : AResult {
		public System.Collections.Generic.List<SinglePlayerInfoResult> PlayerInfoResults { get; set; }
	}

}
