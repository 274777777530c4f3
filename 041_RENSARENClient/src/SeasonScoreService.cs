/*
 * Reads one season's league scores from the score service using the data-mining score id that the
 * season maps to in the configuration. Tiers are inclusive bands of league points. Scores fetched
 * for a tier have the tier's lower bound subtracted, so values are relative to the tier start.
 * CurrentTier looks up a player's single score and maps it to a tier. CurrentScore chains
 * CurrentTier with a second lookup limited to that tier. A null tier means the player has no
 * score.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client
{
    public sealed class SeasonScoreService : ISeasonScoreService
    {
        private readonly IScoreService mScoreService;
        private readonly IEnumerable<LeagueTier> mTiers;
        private readonly long mDataMiningScoreId;

        public SeasonScoreService(IScoreService scoreService, BaseConfiguration baseConfiguration, LeagueSeason season, IEnumerable<LeagueTier> tiers)
        {
            mScoreService = scoreService;
            mTiers = tiers;
            // Single throws InvalidOperationException unless exactly one configured season has
            // this season's id.
            mDataMiningScoreId = baseConfiguration.Seasons.Single(s => s.Id == season.Id).DataMiningScoreId;
        }

        public IPromise<IEnumerable<Score>> GetPage(LeagueTier tier, int pageStart, int pageEnd)
        {
            // The upper argument is one above the tier's inclusive upper bound: a tier of 100–199
            // is requested as 100 and 200. A returned 150 becomes 50 after OffsetScores.
            return mScoreService.GetWindowPage(mDataMiningScoreId, tier.LowerLeaguePointsBound, tier.UpperLeaguePointsBound + 1, pageStart, pageEnd).ForwardTo(new Promise<IEnumerable<Score>>(), s => OffsetScores(s.ToList(), tier));
        }

        private static IEnumerable<Score> OffsetScores(List<Score> originalScores, LeagueTier tier)
        {
            // Changes each score's Value in place on the given list and returns that same list.
            // With a lower bound of 100, a value of 130 becomes 30.
            originalScores.Apply(s => s.Value -= tier.LowerLeaguePointsBound);
            return originalScores;
        }

        public IPromise<LeagueTier> CurrentTier(Guid identityId)
        {
            var resultPromise = new Promise<LeagueTier>();
            // A lookup that fails is passed to OnSingleScoreError instead of failing the result
            // promise directly.
            mScoreService.GetWindowAroundEntity(mDataMiningScoreId, identityId.ToString(), 1)
                .Then(p => this.OnSingleScoreReceived(p.Value, resultPromise)).OnError(p => OnSingleScoreError(p.Error, identityId, resultPromise));
            return resultPromise;
        }

        private void OnSingleScoreReceived(IEnumerable<Score> scores, Promise<LeagueTier> targetPromise)
        {
            // Zero or several scores give a null tier rather than an error.
            if (scores.Count() != 1)
            {
                targetPromise.Set((LeagueTier)null);
            }
            else
            {
                var leaguePoints = scores.First().Value;
                // Both bounds are inclusive. With tiers 0–99 and 100–199, 100 matches the second.
                // SingleOrDefault throws if two tiers both contain the value.
                var targetTier = mTiers.SingleOrDefault(t => t.LowerLeaguePointsBound <= leaguePoints && leaguePoints <= t.UpperLeaguePointsBound);
                if (targetTier == null)
                {
                    // Points outside every tier fail the promise, unlike a missing score, which
                    // gives null.
                    targetPromise.Set(new InvalidOperationException($"LeaguePoints value {leaguePoints} is not contained in any Tier!"));
                }
                else targetPromise.Set(targetTier);
            }
        }
        private void OnSingleScoreError(Exception serviceError, Guid identityId, Promise<LeagueTier> targetPromise)
        {
            // A missing player is recognised only by this message text. It logs a warning and
            // gives a null tier; any other error fails the promise.
            if (serviceError.Message.Contains("WindowAroundEntity did not find entity"))
            {
                Logger.Warning("SeasonScoreService: Warning: No score found for identity {0} in index {1}", identityId, mDataMiningScoreId);
                targetPromise.Set((LeagueTier)null);
            }
            else targetPromise.Set(serviceError);
        }

        public IPromise<ScoreAndTier> CurrentScore(Guid identityId)
        {
            var resultPromise = new Promise<ScoreAndTier>();
            // The tier result feeds the private overload, and its outcome is forwarded into
            // resultPromise.
            CurrentTier(identityId).FollowedBy(t => CurrentScore(identityId, t), resultPromise);
            return resultPromise;
        }

        private IPromise<ScoreAndTier> CurrentScore(Guid identityId, LeagueTier tier)
        {
            // No tier gives an already-set promise holding an empty ScoreAndTier.
            if (tier == null) return new Promise<ScoreAndTier>().Set(new ScoreAndTier());

            // Unlike CurrentTier's lookup, this window is limited to the tier's point range, using
            // the same one-past-upper bound as GetPage.
            var scorePromise = mScoreService.GetWindowAroundEntity(mDataMiningScoreId, tier.LowerLeaguePointsBound, tier.UpperLeaguePointsBound + 1, identityId.ToString(), 1);
            return scorePromise.ForwardTo(new Promise<ScoreAndTier>(), s => ExtractSingleScore(s.ToList(), identityId, tier));
        }

        private ScoreAndTier ExtractSingleScore(List<Score> scores, Guid identityId, LeagueTier tier)
        {
            //The dataMining does not know about the offset for the seasons - so let's undo this here, after we receive the data
            var offsetScores = OffsetScores(scores, tier);
            // Picks the entry whose EntityId parses to the player's Guid. Single throws if there
            // is no such entry or more than one, and new Guid throws on an unparsable id.
            return new ScoreAndTier()
            {
                Tier = tier,
                Score = offsetScores.Single(s => new Guid(s.EntityId).Equals(identityId))
            };
        }
    }
}
