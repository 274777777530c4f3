namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Ok is zero, so a default-initialized code reads as logged.
	/// </summary>
	public enum GoogleLogCanceledPurchaseCode {

		Ok = 0

	}

}
