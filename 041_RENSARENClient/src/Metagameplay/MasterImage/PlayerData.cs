/*
 * Carries a player's master image, display name and Elo score for IPlayerData. The constructor
 * sets them once, and private setters keep them read-only afterwards.
 */
namespace RENSAREN.Client.Metagameplay.MasterImage
{
	public class PlayerData : Interfaces.Metagameplay.MasterImage.IPlayerData
	{
		private string masterImage;
		private string displayName;
		private int eloScore;

		/// <summary>
		/// Stores each argument as given; null strings or any score pass through unchecked.
		/// </summary>
		public PlayerData (string masterImage, string displayName, int eloScore)
		{
			this.MasterImage = masterImage;
			DisplayName = displayName;
			EloScore = eloScore;
		}


		public string MasterImage {
			get {
				return masterImage;
			}
			private set { masterImage = value; }
		}

		public string DisplayName {
			get {
				return displayName;
			}
			private set { displayName = value; }
		}

		public int EloScore {
			get {
				return eloScore;
			}
			private set { eloScore = value; }
		}
	}
}
