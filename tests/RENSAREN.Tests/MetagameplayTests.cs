/*
 * Checks league tier lookups against three fixed tiers, a shell drop that avoids a rarity the
 * player cannot get, and the league player search when search and friends results arrive under the
 * other tab. The search view model is built from Fake objects taken from MissionFlowTests, and the
 * search and friends calls return promises the tests set by hand, so each test controls the order
 * in which results arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.AetherShell;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;
using Xunit;
using static RENSAREN.Tests.MissionFlowTests; // Fake<T>

namespace RENSAREN.Tests
{
    public class MetagameplayTests
    {
        /// <summary>
        /// Lower bounds rise 0, 100, 250 and join Elo values 0, 1200, 1500, with an advancement and
        /// a decline modifier for each tier.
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

            // 99 is below tier 2's bound of 100, 100 meets it exactly, and 4000 is past every
            // bound; Elo 1499 falls short of tier 3's 1500.
            Assert.Equal(1UL, calculator.GetTierIdForLeaguePoints(99));
            Assert.Equal(2UL, calculator.GetTierIdForLeaguePoints(100));
            Assert.Equal(3UL, calculator.GetTierIdForLeaguePoints(4000));
            Assert.Equal(2UL, calculator.GetLeagueJoinTierIdForEloScore(1499));
            // Tier 2: tier-up points are 100 + 20 = 120 and tier-down points are 100 + (-5) = 95.
            Assert.Equal(120, calculator.GetTierUpPointsForTierId(2));
            Assert.Equal(95, calculator.GetTierDownPointsForTierId(2));
            // Negative points match no tier and throw.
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

            // No shells are excluded, and the token weights rarity 1 at 0.1 and rarity 2 at 0.9.
            ulong shell = dropManager.GetRandomShell(new ulong[0], new TokenAetherShellRarityProbabilityLookup(new Dictionary<ulong, float> { { 1, 0.1f }, { 2, 0.9f } }));

            Assert.Equal(30101UL, shell);
        }

        /// <summary>
        /// Search calls get the search promise and GetPlayerInfos calls get the friends promise,
        /// each player view model takes its AccountHash from the factory's first argument, the
        /// friends list is empty and a page holds 10 entries.
        /// </summary>
        private static LeaguePlayerSearchViewModel LeagueSearch(Promise<Dictionary<Guid, IPromise<PlayerInfo>>> search, IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> friends)
        {
            var account = Fake<IAccountSystemCommunication>.New();
            account.Handle = (name, args) => name == nameof(IAccountSystemCommunication.SearchForPlayer) ? search : name == nameof(IAccountSystemCommunication.GetPlayerInfos) ? friends : null;
            var players = Fake<IOtherPlayerViewModelFactory>.New();
            players.Handle = (name, args) =>
            {
                var player = Fake<IOtherPlayerViewModel>.New();
                player.Handle = (n, a) => n == "get_AccountHash" ? args[0] : null;
                return player.Obj;
            };
            var friendsList = Fake<IFriendsListController>.New();
            friendsList.Handle = (name, args) => name == "get_Friends" ? new Guid[0] : null;
            return new LeaguePlayerSearchViewModel(account.Obj, players.Obj, new PagingViewModel<IOtherPlayerViewModel>(10), Fake<IErrorView>.New().Obj, friendsList.Obj);
        }

        private static Dictionary<Guid, IPromise<PlayerInfo>> Infos(Guid player)
        {
            // The single player's info promise is already set, so only the outer promise decides
            // when the list is available.
            return new Dictionary<Guid, IPromise<PlayerInfo>> { { player, new Promise<PlayerInfo>().Set(new PlayerInfo()) } };
        }

        // A search still on its way when the player turns to the friends tab: its results wait
        // under the search tab and leave the friends list on show.
        [Fact]
        public void LeagueSearchResultsArrivingUnderTheFriendsTabLeaveTheFriendsListShown()
        {
            var search = new Promise<Dictionary<Guid, IPromise<PlayerInfo>>>();
            var friends = new Promise<Dictionary<Guid, IPromise<PlayerInfo>>>();
            var viewModel = LeagueSearch(search, friends);
            Guid friend = Guid.NewGuid(), stranger = Guid.NewGuid();

            // The search starts under the search tab; the friends list is then requested, and it
            // arrives before the search results.
            viewModel.Search();
            viewModel.SwitchToFriends();
            friends.Set(Infos(friend));
            search.Set(Infos(stranger));

            // Under the friends tab only the friend is shown; the stranger appears once the search
            // tab is selected again.
            Assert.Equal(new[] { friend }, viewModel.SuggestedChallengees.Select(p => p.AccountHash));
            viewModel.SwitchToPlayerSearch();
            Assert.Equal(new[] { stranger }, viewModel.SuggestedChallengees.Select(p => p.AccountHash));
        }

        // The friends list still loading when the player goes back to the search tab and searches:
        // it arrives after the results, waits under the friends tab and leaves the results on show.
        [Fact]
        public void LeagueFriendsListArrivingUnderTheSearchTabLeavesTheSearchResultsShown()
        {
            var search = new Promise<Dictionary<Guid, IPromise<PlayerInfo>>>();
            var friends = new Promise<Dictionary<Guid, IPromise<PlayerInfo>>>();
            var viewModel = LeagueSearch(search, friends);
            Guid friend = Guid.NewGuid(), stranger = Guid.NewGuid();

            viewModel.SwitchToFriends();
            viewModel.SwitchToPlayerSearch();
            // The friends request is still pending when the search starts, and its list arrives
            // after the search results.
            viewModel.Search();
            search.Set(Infos(stranger));
            friends.Set(Infos(friend));

            Assert.Equal(new[] { stranger }, viewModel.SuggestedChallengees.Select(p => p.AccountHash));
            viewModel.SwitchToFriends();
            Assert.Equal(new[] { friend }, viewModel.SuggestedChallengees.Select(p => p.AccountHash));
        }
    }
}
