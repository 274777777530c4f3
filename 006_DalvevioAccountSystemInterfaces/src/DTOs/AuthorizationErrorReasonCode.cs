namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Why the server refused a session hash. A 401 answer whose message is exactly one of these
	/// names becomes an AccountSystemAuthorizationException carrying the code.
	/// </summary>
	public enum AuthorizationErrorReasonCode {

		SessionNotFound = 1,
		SessionExpired = 2

	}

}
