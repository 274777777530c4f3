/*
 * Steam authentication outcomes, numbered implicitly from Ok as 0.
 */
namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	public enum SteamAuthenticateCode {

		Ok,
		SteamError,
		UnknownAppId,
		UnableToConnectToSteamApi,
		SteamIdAlreadyLinked,
		IdentityIsBanned

	}

}
