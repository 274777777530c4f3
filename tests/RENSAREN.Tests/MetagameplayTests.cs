using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.AetherShell;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;
using Xunit;

namespace RENSAREN.Tests
{
    public class MetagameplayTests
    {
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
            Assert.Equal(2UL, calculator.GetTierIdForLeaguePoints(100));
            Assert.Equal(3UL, calculator.GetTierIdForLeaguePoints(4000));
            Assert.Equal(2UL, calculator.GetLeagueJoinTierIdForEloScore(1499));
            Assert.Equal(120, calculator.GetTierUpPointsForTierId(2));
            Assert.Equal(95, calculator.GetTierDownPointsForTierId(2));
            Assert.Throws<InvalidOperationException>(() => calculator.GetTierIdForLeaguePoints(-1));
        }

        /// <summary>
        /// The token's table would mostly roll the second rarity, whose only shell needs an
        /// achievement the player lacks; the first draw of the default seed lands there.
        /// </summary>
        [Fact]
        public void AShellTokenDropsAShellOfARarityThatThePlayerCanGet()
        {
            var shells = new ShellInformationContainer();
            shells.Add(new AetherShellInformation { Id = 30101, Rarity = 1, Category = 1, AchievementRequirements = new ulong[0] });
            shells.Add(new AetherShellInformation { Id = 30201, Rarity = 2, Category = 1, AchievementRequirements = new ulong[] { 5 } });
            var filter = new AetherShellFilter(new StaticMetaGameplayData(new Composite { shells }), new AchievementServiceAdapter(null, "account"));
            var dropManager = new AetherShellDropManager(new AetherShellRandomizer(new XORShiftRandomNumberGenerator()), filter);

            ulong shell = dropManager.GetRandomShell(new ulong[0], new TokenAetherShellRarityProbabilityLookup(new Dictionary<ulong, float> { { 1, 0.1f }, { 2, 0.9f } }));

            Assert.Equal(30101UL, shell);
        }
    }
}
