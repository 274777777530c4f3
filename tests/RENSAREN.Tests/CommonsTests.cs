/*
 * Checks shared game rules one call at a time: which AI level and loadout a rank gets, how a match
 * turns into an Elo reward and its statistics message, how agents are found around a grid cell,
 * how area-effect hits are recorded, how a capped function clamps or rejects input, how the client
 * loader resolves a target filter, how messages reach receivers, and how a texture wrapper
 * releases replaced render textures. The tests build their inputs in place and share no state. Two
 * tests read the AI level selector through its single Instance. The nested JsonFiles dictionary
 * feeds the static data loader named JSON streams from memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Mission;
using RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters;
using Xunit;

namespace RENSAREN.Tests
{
    public class CommonsTests
    {
        /// <summary>
        /// Ranks 13 and 14 sit on either side of the first level's limit: 13 still maps to level 1,
        /// while 14 falls through to level 2.
        /// </summary>
        [Theory]
        [InlineData(13, 1)]
        [InlineData(14, 2)]
        public void AnAiOpponentOfARankGetsTheFirstLevelThatAcceptsIt(int aiRank, int expectedLevel)
        {
            Assert.Equal(expectedLevel, AILevelSelector.Instance.GetAILevel(aiRank).AILevel);
        }

        [Fact]
        public void TheAiLoadoutHoldsItsCoreAgentsAndShellsInTheOrderTheyWereAdded()
        {
            // The loadout of level 1 is read through the same shared selector instance as the rank
            // test above.
            Loadout loadout = AILevelSelector.Instance.GetAILevel(1).Loadout;

            // A freshly built LoadoutAgent compares equal here only because equality is by value
            // over its template and skin ids; a reference comparison would fail.
            Assert.Equal(new LoadoutAgent { TemplateId = 720942, SkinId = 1835014 }, loadout.Core);
            // The sequence is compared in order, not as a set, so a reordering of the characters
            // fails the test.
            Assert.Equal(new ulong[] { 720906, 720908, 720914, 720905 }, loadout.Characters.Select(c => c.TemplateId));
            Assert.Equal(1836152UL, loadout.Characters[0].SkinId);
            // The first level lists shell 30203 twice; both entries are kept.
            Assert.Equal(new ulong[] { 30202, 30203, 30203 }, loadout.AetherShellIds);
        }

        /// <summary>
        /// A win between equals; a win so sure that its change rounds to nothing still gains a
        /// point; a loss that would go below 0 stops at 0.
        /// </summary>
        [Theory]
        [InlineData(1500, 1500, 1, 16)]
        [InlineData(3000, 0, 1, 1)]
        [InlineData(10, 10, 0, -10)]
        public void TheEloRewardOfAMatchIsTheRatingChangeAndIsReportedToStatistics(int elo, int opponentElo, int matchScoreValue, int expectedReward)
        {
            // MatchScoreValue is 1 in the two win cases and 0 in the loss case. With equal ratings
            // the expected 16 is exactly half of the modifier 32.
            var rewardData = new EloPointRewardData { EloPointModifier = 32, MatchScoreValue = matchScoreValue };
            var calculation = new EloScoreCalculation(rewardData, new EloScoreCalculator(rewardData, new WinProbabilityCalculator()));
            // Level 7 is set so the statistics message can be checked to carry the player's level;
            // soft currency plays no part in the asserts.
            var player = new AccountMetagameplayData { EloScore = elo, Level = 7, SoftCurrency = 250 };
            var opponent = new AccountMetagameplayData { EloScore = opponentElo };

            // The cast throws InvalidCastException if Calculate returns another reward type, so it
            // also checks the concrete result.
            var reward = (EloScoreReward)calculation.Calculate(1, player, 2, opponent);

            Assert.Equal(expectedReward, reward.EloPointsReward);
            // Assert.Single requires exactly one statistics message for the match.
            var message = Assert.Single(reward.RewardStatisticsMessages);
            Assert.Equal("UPDATE_ELO_VALUE", message.EventName);
            // The updated value is the new rating as a double: 1500 + 16 = 1516 in the first case,
            // and 10 − 10 = 0 in the loss case.
            Assert.Equal((double)(elo + expectedReward), message.EventParameters["updated-value"]);
            Assert.Equal(7, message.EventParameters["current-level"]);
        }

        [Fact]
        public void AForcedMoveFindsTheAgentOnTheCellAndTheAgentsAroundIt()
        {
            var onTheCell = new MoveableAgent(1, new IntVector2D(3, 3));
            var diagonal = new MoveableAgent(2, new IntVector2D(4, 4));
            var twoCellsAway = new MoveableAgent(3, new IntVector2D(5, 3));
            var agents = new MoveableAgents(new[] { onTheCell, diagonal, twoCellsAway });

            // Only an agent standing exactly on the cell counts as a collision; (3, 4) borders
            // both the first and the diagonal agent, yet the lookup returns null.
            Assert.Same(onTheCell, agents.CheckForCollision(new IntVector2D(3, 3)));
            Assert.Null(agents.CheckForCollision(new IntVector2D(3, 4)));
            // From (3, 3), the agent on the cell and the diagonal one at (4, 4) are returned in
            // input order; (5, 3), two cells away, is left out.
            Assert.Equal(new[] { 1, 2 }, agents.CheckForAdequatAgents(new IntVector2D(3, 3)).Select(a => a.AgentId));
        }

        [Fact]
        public void AnAgentHitAtTwoDistancesIsListedForTheAreaEffectOnlyOnce()
        {
            var result = new AreaOfEffectSimulationResult();
            // Agent 7 is added under key 1 and again under key 2; the flattened values hold 7 once
            // and then 8, so an agent already listed is not listed again.
            result.AddAffectedAgent(1, 7);
            result.AddAffectedAgent(2, 8);
            result.AddAffectedAgent(2, 7);

            Assert.Equal(new[] { 7, 8 }, result.AffectedAgentsPerIteration.SelectMany(p => p.Value));
        }

        [Fact]
        public void ACappedFunctionClampsItsInputOrRejectsItWhenAskedTo()
        {
            var capped = new CappedIdentityFunction { Minimum = 0f, Maximum = 10f };
            // Values below 0 become 0 and values above 10 become 10; the bound 10 itself and 4.5
            // pass through unchanged.
            Assert.Equal(new[] { 0f, 10f, 10f, 4.5f }, capped.Execute(new[] { -3f, 10f, 12f, 4.5f }));

            // With ThrowOnMismatch set, an input outside the range throws ArgumentException
            // instead of being clamped, while the bound 10 is still accepted.
            capped.ThrowOnMismatch = true;
            Assert.Equal(10f, capped.Execute(10f));
            Assert.Throws<ArgumentException>(() => capped.Execute(12f));
        }

        /// <summary>
        /// A target filter with a private constructor is read through its shared instance, which
        /// the type registry finds only in the assemblies that the client's loader lets in.
        /// </summary>
        [Fact]
        public void TheClientStaticDataLoaderReadsATargetFilterAsItsSharedInstance()
        {
            // The index stream names the entries to load; each entry is one composite whose
            // components are given by full type name.
            var files = new JsonFiles
            {
                { "index", "[ \"presentation\" ]" },
                { "presentation", "{ \"TypeName\": \"Dalvevio.Core.Compatibility.Composite\", \"Components\": [ { \"TypeName\": \"RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters.AllCoresTargetFilterConfiguration\" } ] }" }
            };

            // Load returns the composites keyed by the names listed in the index.
            IDictionary<string, IComposite> loaded = StaticDataLoader.CreateForClient(files).Load();

            // Assert.Same demands the very Instance object, not an equal copy built by the loader.
            Assert.Same(AllCoresTargetFilterConfiguration.Instance, loaded["presentation"].SingleComponent<AllCoresTargetFilterConfiguration>());
        }

        [Fact]
        public void AReceiverThatThrowsLeavesTheNextReceiverGettingTheMessage()
        {
            var messaging = new RENSAREN.UnityCommons.Messaging.MessagingSystem();
            var received = new List<string>();
            // The first receiver throws; SendMessage must not pass the exception on, or the test
            // would fail before the assert.
            messaging.Register<string>(m => { throw new InvalidOperationException("receiver"); });
            messaging.Register<string>(m => received.Add(m));

            messaging.SendMessage("a");

            Assert.Equal(new[] { "a" }, received);
        }

        [Fact]
        public void ResizingAResizedTextureReleasesTheRenderTextureItReplaces()
        {
            var wrapper = new RENSAREN.UnityCommons.Wrapper.TextureWrapper(new UnityEngine.Texture2D(256, 256), RENSAREN.UnityCommons.Utilities.TextureType.Diffuse, false);
            wrapper.Resize(new IntVector2D(128, 128));
            // After a resize the wrapper holds a RenderTexture; the cast throws if it does not.
            var firstResize = (UnityEngine.RenderTexture)wrapper.Texture;
            // Create allocates the render texture, so IsCreated is true before the second resize.
            firstResize.Create();

            wrapper.Resize(new IntVector2D(64, 64));

            // The second resize releases the first render texture rather than leaving it
            // allocated.
            Assert.False(firstResize.IsCreated());
            Assert.Equal(64, wrapper.Texture.width);
        }

        /// <summary>
        /// Serves each stream name from the dictionary as a new UTF-8 MemoryStream; an unknown name
        /// throws KeyNotFoundException from the indexer.
        /// </summary>
        private sealed class JsonFiles : Dictionary<string, string>, IJsonCompositeAdapter
        {
            public Stream GetJsonStream(string streamName) { return new MemoryStream(Encoding.UTF8.GetBytes(this[streamName])); }
        }
    }
}
