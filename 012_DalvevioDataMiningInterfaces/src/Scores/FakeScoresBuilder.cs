using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    /// <summary>
    /// Builder to help setting up a list of fake scores in a test case.
    /// </summary>
    public sealed class FakeScoresBuilder
    {
        private readonly List<FakeScore> mScores = new List<FakeScore>();

        private TimeSpan mCurrentTime;

        /// <summary>
        /// Set the current score building time to given time
        /// </summary>
        public FakeScoresBuilder SetTime(TimeSpan time)
        {
            mCurrentTime = time;
            return this;
        }

        /// <summary>
        /// Set a score for a certain type on a specific enitity
        /// </summary>
        /// <param name="scoreType">Type of score.</param>
        /// <param name="entityId">Entity Id where the score is given.</param>
        /// <param name="value">Value giving the score.</param>
        public FakeScoresBuilder SetScore(long scoreType, string entityId, float value, string alias)
        {
            // One score per type and entity at a given time. Adding the same pair again needs a
            // different SetTime first. Alias is not part of the check.
            Throw.CheckArgument(!mScores.Any(fs => fs.Time == mCurrentTime && fs.Score.ScoreType == scoreType && fs.Score.EntityId == entityId), string.Format(CultureInfo.InvariantCulture, "ScoreType '{0}' for EntityId '{1}' has already existed at time '{2}. Please call SetTime() before adding the same score.", scoreType, entityId, mCurrentTime));
            // Each call stores a new Score object, so entries at different times never share
            // state.
            var score = new Score {EntityId = entityId, Value = value, ScoreType = scoreType, Alias = alias};
            var fakeScore = new FakeScore(mCurrentTime, score);
            mScores.Add(fakeScore);
            return this;
        }

        internal List<FakeScore> ToList()
        {
            // Returns a copy of the list, so callers cannot add to or remove from the builder's
            // scores; the Score objects themselves are shared.
            return mScores.ToList();
        }
    }
}
