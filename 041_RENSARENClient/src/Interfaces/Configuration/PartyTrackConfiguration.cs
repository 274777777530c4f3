/*
 * Settable PartyTrack settings: an enable flag plus an app id and key, which default to false and
 * null.
 */
namespace RENSAREN.Client.Interfaces.Configuration
{
	public class PartyTrackConfiguration
	{
		#region Public properties

		public bool UsePartyTrack
		{
			get;
			set;
		}

		public string PartyTrackAppId
		{
			get;
			set;
		}

		public string PartyTrackAppKey
		{
			get;
			set;
		}

		#endregion
	}
}
