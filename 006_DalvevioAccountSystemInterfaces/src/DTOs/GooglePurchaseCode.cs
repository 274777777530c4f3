namespace Dalvevio.AccountSystem.Interfaces.DTOs {

	/// <summary>
	/// Success is zero. Both codes below mean the items are delivered, so the purchase can be
	/// consumed on the device.
	/// </summary>
	public enum GooglePurchaseCode {

		Success = 0,
		AlreadyPurchased = 1

	}

}
