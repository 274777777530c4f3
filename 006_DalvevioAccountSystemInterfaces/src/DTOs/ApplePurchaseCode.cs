namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Success is zero; any other value is a receipt the back end did not accept.
	/// </summary>
	public enum ApplePurchaseCode {

		Success = 0

	}

}
