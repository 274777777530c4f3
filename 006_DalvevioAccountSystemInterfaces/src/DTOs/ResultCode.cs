/*
 * General result codes with explicit values, where 0 means Ok.
 */
namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	public enum ResultCode {

		Ok = 0,
		IdentityNotFound = 1,
		InvalidDisplayName = 2,
		InvalidGameName = 3,
		PlayerIsBanned = 4,
		InvalidSearchString = 5,
		HasForbiddenWords = 6

	}

}
