using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.Interfaces.ViewModels.CombatUi
{
    /// <summary>
    /// The league result of one match for the reward screen: the points after the match, their
    /// change, and the tier before and after. Filled by an object initializer.
    /// </summary>
    public class LeagueReward
    {
        public int CurrentLeaguePoints { get; set; }
        public int LeaguePointsDelta { get; set; }
        public LeagueTier PreviousLeagueTier { get; set; }
        public LeagueTier CurrentLeagueTier { get; set; }
    }
}
