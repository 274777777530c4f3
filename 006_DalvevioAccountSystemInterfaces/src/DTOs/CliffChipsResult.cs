using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The chip balance after the call, whether it read, spent or set the balance.
	/// </summary>
	[DataOnlyObject]
	public sealed class CliffChipsResult : AResult {
		public int Balance { get; set; }
	}

}
