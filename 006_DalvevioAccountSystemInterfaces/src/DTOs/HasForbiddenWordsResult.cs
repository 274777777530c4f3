using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Code is HasForbiddenWords when the checked name holds a forbidden word.
	/// </summary>
	[DataOnlyObject]
	public sealed class HasForbiddenWordsResult : AResult {
	}

}
