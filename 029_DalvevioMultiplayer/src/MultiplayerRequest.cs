namespace Dalvevio.Multiplayer
{
	/// <summary>
	/// Container class for multiplayer requests.
	/// </summary>
	public class MultiplayerRequest 
	{
		#region types

		/// <summary>
		/// Sent along with a lobby to a named receiver.
		/// </summary>
		public enum RequestType
		{
			/// <summary>
			/// Send an invitation to the specified recipient.
			/// </summary>
			Invitation,

			/// <summary>
			/// Propose to play together.
			/// </summary>
			PlayTogheter
		}

		#endregion

		#region fields

		/// <summary>
		/// Request type.
		/// </summary>
		public RequestType Type;

		/// <summary>
		/// The lobby where the request was send.
		/// </summary>
		public Lobby Lobby;

		/// <summary>
		/// The recipient of the request.
		/// </summary>
		public string Receiver;

		#endregion

	}
}
