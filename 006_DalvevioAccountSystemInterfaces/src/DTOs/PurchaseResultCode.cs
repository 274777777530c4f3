namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Success is zero. Failed is a purchase the store or the back end turned down; Rejected a
	/// receipt the back end did not accept; Exception a back end call that went wrong.
	/// </summary>
	public enum PurchaseResultCode {

		Success = 0,
		Failed,
		Rejected,
		UserCancelled,
		Unauthorized,
		Exception

	}

}
