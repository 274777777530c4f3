/*
 * Computes a player's new league point total after a match from the tier that their current points
 * fall in. The tier supplies a point modifier, which is added to the current points. On a loss,
 * the loss modifier scales it first.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;

    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

    public class LeaguePointCalculator : ILeaguePointCalculator
    {
        private const int LOSS = 0;

        private readonly IWinProbabilityCalculator mWinProbabilityCalculator;

        private readonly IEnumerable<LeagueTier> mLeagueTiers;

        public LeaguePointCalculator(IWinProbabilityCalculator winProbabilityCalculator, IEnumerable<LeagueTier> leagueTiers)
        {
            this.mWinProbabilityCalculator = winProbabilityCalculator;
            this.mLeagueTiers = leagueTiers;
        }

        /// <summary>
        /// Only a matchScore equal to LOSS (zero) counts as a loss, and any other score is treated
        /// as a win. Example: 120 points in a tier with modifier 20 and loss modifier -0.5 gives
        /// 140 on a win and 120 + (-0.5 × 20) = 110 on a loss.
        /// </summary>
        public double CalculateLeaguePoints(int leaguePoints, int opponentLeaguePoints, int matchScore)
        {
            if (matchScore == LOSS)
                return leaguePoints + this.GetLeaguePointsLossModifier(leaguePoints) * this.GetLeaguePointModifierForLeaguePoints(leaguePoints);
            else
                return leaguePoints + this.GetLeaguePointModifierForLeaguePoints(leaguePoints);
        }

        private double GetLeaguePointsLossModifier(int leaguePoints)
        {
            LeagueTier tier = this.GetTierForLeaguePoints(leaguePoints);
            return tier.LeaguePointsLossModifier;
        }

        private double GetLeaguePointModifierForLeaguePoints(int leaguePoints)
        {
            return this.GetTierForLeaguePoints(leaguePoints).LeaguePointsModifier;
        }

        private int GetEloValue(int leaguePoints)
        {
            int maxTierLeaguePoints = this.mLeagueTiers.MaxAotCompatible(l => l.UpperLeaguePointsBound);
            if (leaguePoints > maxTierLeaguePoints)
                return this.mLeagueTiers.MaxAotCompatible(l => l.EloValue);

            LeagueTier tier = this.GetTierForLeaguePoints(leaguePoints);
            return tier.EloValue;
        }

        /// <summary>
        /// Both bounds are inclusive, so a tier matches when lower &lt;= points &lt;= upper. Single
        /// throws if no tier matches or more than one does. Tiers must therefore neither overlap
        /// nor leave gaps for any point value passed in.
        /// </summary>
        private LeagueTier GetTierForLeaguePoints(int leaguePoints)
        {
            return this.mLeagueTiers.Single(l => l.LowerLeaguePointsBound <= leaguePoints && !(l.UpperLeaguePointsBound < leaguePoints));
        }
    }
}
