/*
 * Finds a league's current, next and previous seasons relative to a supplied time or the
 * provider's UTC now.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay.Leagues
{
    using System;
    using System.Linq;

    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
    using RENSAREN.Core.Compability.Time;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

    public class LeagueSeasonCalculator : ILeagueSeasonCalculator
    {
        public LeagueSeason CurrentSeason(League league, DateTime now)
        {
            // SingleOrDefault returns null when no season contains now and throws if more than one
            // does. The map calculator relies on that null to reject times outside any season.
            return league.Seasons.SingleOrDefault(s => now.IsBetween(s.StartDate, s.EndDate));
        }

        public LeagueSeason CurrentSeason(League league, ATimeProvider time)
        {
            DateTime now = time.UtcNow;
            return this.CurrentSeason(league, now);
        }

        public LeagueSeason NextSeason(League league, ATimeProvider time)
        {
            DateTime now = time.UtcNow;

            // Among seasons starting strictly after now, the one with the smallest gap is chosen.
            // The gap is measured in seconds and truncated to Int32.
            LeagueSeason nextSeason = league.Seasons
                                            .Where(season => season.StartDate > now)
                                            .MinElement(s => (Int32)((s.StartDate - now).TotalSeconds));
            return nextSeason;
        }

        public LeagueSeason PreviousSeason(League league, ATimeProvider time)
        {
            DateTime now = time.UtcNow;

            // Among seasons that ended strictly before now, the most recently ended one is chosen,
            // measured as seconds since its end.
            LeagueSeason nextSeason = league.Seasons
                                            .Where(season => season.EndDate < now)
                                            .MinElement(s => (Int32)((now - s.EndDate).TotalSeconds));
            return nextSeason;
        }
    }
}
