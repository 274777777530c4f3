using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// One entry per asked identity; each entry carries its own code, so one unknown
	/// identity does not fail the others.
	/// </summary>
	[DataOnlyObject]
	public sealed class GetMultipleDisplayNamesResult : AResult {
		public System.Collections.Generic.List<GetDisplayNameResult> DisplayNameResults { get; set; }
	}

}
