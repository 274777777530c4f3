namespace Dalvevio.Multiplayer
{
	/// <summary>
	/// Configuration class for a native connection over a network provider.
	/// </summary>
	public class ConnectionConfiguration
	{
		#region field

		/// <summary>
		/// Flag for using platform specific protocols (i.e. networking via steam).
		/// </summary>
		public bool UsePlatformSpecificProtocols;

		/// <summary>
		/// Game port that will be used for communication. This is only nessesary when <see cref="UsePlatformSpecificProtocols"/> == false.
		/// </summary>
		public int GamePort;

		/// <summary>
		/// Upper bound for one package in bytes; the transmitter splits large data into chunks that
		/// fit a package.
		/// </summary>
		public int MaxPackageSize;
		#endregion
	}
}
