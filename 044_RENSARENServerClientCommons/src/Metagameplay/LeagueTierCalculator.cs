/*
 * Maps league points and Elo scores to tiers from a fixed tier list, and derives the point
 * thresholds for moving up or down from a tier. Lookups by points or Elo sort the tiers descending
 * by the relevant threshold. They then take the first tier whose threshold is at or below the
 * value. Only lower thresholds matter, so a value above every upper bound still lands in the
 * highest-starting tier.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

    public class LeagueTierCalculator : ILeagueTierCalculator
    {
        private readonly IEnumerable<LeagueTier> mTiers;

        private int GetBaseLeaguePointsForTierId(ulong tierId)
        {
            return this.mTiers.First(t => t.Id == tierId).LowerLeaguePointsBound;
        }

        public ulong GetTierIdForLeaguePoints(int leaguePoints)
        {
            // Example: tiers starting at 0, 100 and 250 give the 250 tier for 300 and the 100 tier
            // for 180. A value below every lower bound makes First throw.
            return this.mTiers.OrderByDescendingAotCompatible(t => (float)t.LowerLeaguePointsBound).First(t => t.LowerLeaguePointsBound <= leaguePoints).Id;
        }

        public LeagueTier GetTierForLeaguePoints(int leaguePoints)
        {
            return this.mTiers.OrderByDescendingAotCompatible(t => (float)t.LowerLeaguePointsBound).First(t => t.LowerLeaguePointsBound <= leaguePoints);
        }

        public ulong GetLeagueJoinTierIdForEloScore(int eloScore)
        {
            return this.mTiers.OrderByDescendingAotCompatible(t => (float)t.EloValueForLeagueJoin).First(t => t.EloValueForLeagueJoin <= eloScore).Id;
        }

        public int GetTierUpPointsForTierId(ulong tierId)
        {
            // Threshold is the tier's lower bound plus its advancement modifier, e.g. 100 + 150 =
            // 250. Single throws if the id is missing or duplicated.
            var tierModifier = this.mTiers.Single(t => t.Id == tierId).LeagueTierAdvancementModifier;
            return this.GetBaseLeaguePointsForTierId(tierId) + tierModifier;
        }

        public int GetTierDownPointsForTierId(ulong tierId)
        {
            // Same shape as tier-up, but it uses the decline modifier, so a negative modifier puts
            // the threshold below the tier's own lower bound.
            var tierModifier = this.mTiers.Single(t => t.Id == tierId).LeagueTierDeclineModifier;
            return this.GetBaseLeaguePointsForTierId(tierId) + tierModifier;
        }

        public LeagueTierCalculator(IEnumerable<LeagueTier> tiers)
        {
            this.mTiers = tiers;
        }
    }
}
