/*
 * An in-memory IScoreService that answers the id-based window queries from a list of timestamped
 * scores, showing only scores whose time the model clock has reached. GetMatchingScores filters
 * the timeline by clock and score type, keeps the latest score for each entity, sorts by value and
 * assigns 1-based ranks. The window methods then slice that ranked list, and GetStartIndex works
 * out where a centred window begins. The alias-based methods and the filtered or paged queries
 * throw NotSupportedException. TimeLine and ModelTime are set once by a constructor and read again
 * on every query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Utilities;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    public sealed class FakeScoreService : IScoreService
    {
        /// <summary>
        /// Clock read on each query: a score whose Time is later than ModelTime.Time stays hidden,
        /// so moving this clock forward reveals more of the timeline.
        /// </summary>
        internal IModelTime ModelTime { get; private set; }
        internal List<FakeScore> TimeLine { get; private set; }

        /// <summary>
        /// Internal constructor for testing
        /// </summary>
        internal FakeScoreService(IModelTime modelTime, List<FakeScore> timeLine)
        {
            ModelTime = modelTime;
            TimeLine = timeLine;
        }

        /// <summary>
        /// Takes a snapshot of the builder's entries with ToList and pairs it with a RealModelTime
        /// clock.
        /// </summary>
        public FakeScoreService([NotNull] FakeScoresBuilder timeline)
        {
            if (timeline == null)
                throw new ArgumentNullException("timeline");

            TimeLine = timeline.ToList();
            ModelTime = new RealModelTime();
        }

        //// Start of V2 methods

        public IPromise<IEnumerable<Score>> GetWindow(string scoreAlias, int start, int count)
        {
            // Every alias-based query, and every query with a value filter or paging, throws here.
            // Only the id-based window overloads further down return data.
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Score>> GetWindowAround(string scoreAlias, int center, int width)
        {
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, string entityId, int width)
        {
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, int scoreStart, int scoreEnd, string entityId, int width)
        {
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Score>> GetWindowPage(string scoreAlias, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Score>> GetScoresForEntity(string entityId, params string[] scoreAliases)
        {
            throw new NotSupportedException();
        }

        //// End of V2 Methods

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count)
        {
            // start is a 1-based rank, so start 1 skips nothing. A count larger than what remains
            // just returns fewer scores.
            Throw.CheckArgument(start >= 1, "Start rank cannot be less than 1");
            // The promise is resolved at once, with a lazy Skip/Take over a list built fresh for
            // this call.
            return new Promise<IEnumerable<Score>>()
                .Set((GetMatchingScores(scoreType)).Skip(start - 1).Take(count));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAround(long scoreType, int center, int width)
        {
            Throw.CheckArgument(center >= 1, "Center cannot be less than 1");
            var scores = GetMatchingScores(scoreType);
            // Example with 10 ranked scores: center 5 and width 3 give start index 3, which is
            // ranks 4 to 6. Center 10 and width 4 give start index 6, which is ranks 7 to 10.
            var startIndex = GetStartIndex(center, width, scores.Count);
            return new Promise<IEnumerable<Score>>()
                .Set(scores.Skip(startIndex).Take(width));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width)
        {
            var scores = GetMatchingScores(scoreType);
            // The entity is looked up in the ranked list, and its rank is used as the window
            // centre. That rank is always at least 1, so no range check is needed as in
            // GetWindowAround.
            var entityRank = scores.FirstOrDefault(s => s.EntityId == entityId);
            if (entityRank == null)
                throw new ArgumentException("Cannot find the specified entity id", "entityId");
            var startIndex = GetStartIndex(entityRank.Rank, width, scores.Count);
            return new Promise<IEnumerable<Score>>().Set(scores.Skip(startIndex).Take(width));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, int scoreStart, int scoreEnd, string entityId, int width)
        {
            throw new NotSupportedException();
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            throw new NotSupportedException();
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, params long[] scoreIds)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The ideal start puts center near the middle of the window. If the window would run past
        /// the last score, it is pulled back by the overhang. The result is not clamped at zero:
        /// center 1, width 4 gives -2, and LINQ Skip with a negative count skips nothing, so ranks
        /// 1 to 4 come back.
        /// </summary>
        private static int GetStartIndex(int center, int width, int scoreCount)
        {
            var idealStartIndex = center - width / 2 - 1;
            var overhangAmount = idealStartIndex + width - scoreCount;
            return overhangAmount <= 0 ? idealStartIndex : idealStartIndex - overhangAmount;
        }

        private List<Score> GetMatchingScores(long scoreType)
        {
            // Only entries stamped at or before the current model time count.
            var workedScores = from fakeScore in TimeLine where fakeScore.Time <= ModelTime.Time select fakeScore;
            var matchingScores = from fakeScore in workedScores where fakeScore.Score.ScoreType == scoreType select fakeScore;

            // Ordering by Time before grouping makes the last entry of each group the entity's
            // latest score. Entities are then sorted by value, highest first, with ties broken by
            // entity id. The index from Select becomes the new rank i + 1, replacing any rank
            // stored in the fake score.
            var latestScoresPerEntity =
                (from fakeScore in matchingScores
                 orderby fakeScore.Time
                 group fakeScore by fakeScore.Score.EntityId
                     into grouping
                     select new { grouping, score = grouping.LastAotCompatible().Score }
                    ).OrderByDescending(a => a.score.Value)
                     .ThenBy(a => a.score.EntityId)
                     .Select((a, i) => new Score(a.score.ScoreType, a.score.EntityId, a.score.Value, i + 1, a.score.Alias));
            return latestScoresPerEntity.ToList();
        }
    }
}
