/*
 * Result codes for registering for and sending push notifications; explicit values keep each
 * number fixed.
 */
namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	public enum PushNotificationsRegisterCode {

		Ok = 0,
		AlreadyRegistered = 1

	}

	public enum PushNotificationsCode {

		Ok = 0,
		NotificationWillNotBeSent = 1,
		PushWooshCredentialsNotProvided = 2,
		AppKeyHasNoGame = 3,
		UserNotRegistered = 4

	}

}
