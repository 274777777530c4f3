namespace Dalvevio.AccountSystem.Client {
	/// <summary>
	/// Interface for device identification
	/// </summary>
	public interface IDeviceIdentifier {
		/// <summary>
		/// Gets the platform.
		/// </summary>
		/// <value>The platform.</value>
		string Platform { get; }
		/// <summary>
		/// Gets the device id.
		/// </summary>
		/// <value>The device id.</value>
		string DeviceId { get; }
		/// <summary>
		/// Gets the device token.
		/// </summary>
		/// <value>The device token.</value>
		string DeviceToken { get; }
	}
}
