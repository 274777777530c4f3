using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// The back end's answer to a device registered for push notifications.
	/// </summary>
	[DataOnlyObject]
	public sealed class PushNotificationsRegisterResult : IServerResult {
		public PushNotificationsRegisterCode Code { get; set; }
		public string Message { get; set; }
	}

}
