using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Code tells whether the account was created; a failed registration still resolves.
	/// </summary>
	[DataOnlyObject]
	public sealed class DalvevioRegisterResult : AResult {
	}

}
