/*
 * Plain settable data about one player's profile and league standing, with no logic of its own.
 */
namespace RENSAREN.Client.Interfaces
{
    public class PlayerInfo
    {
        public string DisplayName { get; set; }
        /// <summary>
        /// Held as a number here, unlike the string avatar fields in the view models.
        /// </summary>
        public long AvatarImage { get; set; }
        public int PlayerLevel { get; set; }
        public int LeaguePoints { get; set; }
        public System.DateTime LeaguePointsDate { get; set; }
        public int EloScore { get; set; }
    }
}
