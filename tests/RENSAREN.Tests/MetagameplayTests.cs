/*
 * Checks LeagueTierCalculator over three tiers: which tier a point total or join score falls into,
 * and the point thresholds for moving up and down.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay;
using Xunit;

namespace RENSAREN.Tests
{
    public class MetagameplayTests
    {
        /// <summary>
        /// Tiers in rising order of lower bound; tier 2's modifiers are the ones the threshold
        /// checks read.
        /// </summary>
        private static readonly LeagueTier[] Tiers =
        {
            new LeagueTier { Id = 1, LowerLeaguePointsBound = 0, EloValueForLeagueJoin = 0, LeagueTierAdvancementModifier = 50, LeagueTierDeclineModifier = -10 },
            new LeagueTier { Id = 2, LowerLeaguePointsBound = 100, EloValueForLeagueJoin = 1200, LeagueTierAdvancementModifier = 20, LeagueTierDeclineModifier = -5 },
            new LeagueTier { Id = 3, LowerLeaguePointsBound = 250, EloValueForLeagueJoin = 1500, LeagueTierAdvancementModifier = 30, LeagueTierDeclineModifier = 0 },
        };

        [Fact]
        public void LeagueTierIsTheHighestWhoseLowerBoundThePointsReach()
        {
            var calculator = new LeagueTierCalculator(Tiers);

            Assert.Equal(1UL, calculator.GetTierIdForLeaguePoints(99));
            // Lower bounds are inclusive: 99 stays in tier 1 and 100 enters tier 2; any total past
            // the last bound gives the last tier.
            Assert.Equal(2UL, calculator.GetTierIdForLeaguePoints(100));
            Assert.Equal(3UL, calculator.GetTierIdForLeaguePoints(4000));
            // 1499 reaches tier 2's join score of 1200 but not tier 3's 1500.
            Assert.Equal(2UL, calculator.GetLeagueJoinTierIdForEloScore(1499));
            // Tier 2's lower bound 100 plus its advancement modifier 20 gives 120; plus its
            // decline modifier -5 it gives 95.
            Assert.Equal(120, calculator.GetTierUpPointsForTierId(2));
            Assert.Equal(95, calculator.GetTierDownPointsForTierId(2));
            // A negative total fits no tier and throws.
            Assert.Throws<InvalidOperationException>(() => calculator.GetTierIdForLeaguePoints(-1));
        }
    }
}
