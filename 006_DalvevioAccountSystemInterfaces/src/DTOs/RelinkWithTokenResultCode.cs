/*
 * Outcomes of relinking with a token; members are numbered implicitly, starting with Ok as 0.
 */
namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	public enum RelinkWithTokenResultCode {

		Ok,
		TokenExpired,
		LinkingTokenNotExists,
		UnableToLogout,
		ApplicationKeyNotFound,
		RelinkingToSelfIsNotAllowed

	}

}
