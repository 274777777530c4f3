/*
 * Row data for a league board; only ShowBackground is computed, and it is derived from Rank and
 * IsOwnPlayer.
 */
namespace RENSAREN.Client.Interfaces.ViewModels
{
    public class LeagueBoardEntry
    {
        public string AvatarImage { get; set; }
        public string DisplayName { get; set; }
        public int Rank { get; set; }
        public int LeaguePoints { get; set; }
        /// <summary>
        /// Any Rank of 3 or less counts, so Rank 5, for example, shows a background only when
        /// IsOwnPlayer is true.
        /// </summary>
        public bool ShowBackground { get { return Rank <= 3 || IsOwnPlayer; } }
        public UnityEngine.Color BackgroundColor { get; set; }
        public UnityEngine.Color FontColor { get; set; }
        public bool IsOwnPlayer { get; set; }
        public int EloScore { get; set; }
    }
}
