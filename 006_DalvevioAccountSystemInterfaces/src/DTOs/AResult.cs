using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The common answer of the account system: a ResultCode and the server's message. Calls that
	/// only need success or failure read it as is; the other results add their fields to it.
	/// </summary>
	[Virtual]
	[DataOnlyObject]
	public class AResult : IServerResult {

		public ResultCode Code { get; set; }

		public string Message { get; set; }

		/// <summary>
		/// Only Ok counts as success.
		/// </summary>
		public bool WasSuccessful() {
			return Code == ResultCode.Ok;
		}

	}

}
