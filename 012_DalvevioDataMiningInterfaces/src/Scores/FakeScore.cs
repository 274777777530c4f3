/*
 * Pairs a score with the timeline moment at which it takes effect; FakeScoresBuilder stores these
 * and rejects duplicates that share time, score type and entity.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    [DataOnlyObject]
    internal sealed class FakeScore
    {

        public FakeScore(TimeSpan time, Score score)
        {
            Time = time;
            Score = score;
        }

        public TimeSpan Time { get; private set; }
        public Score Score { get; private set; }
    }
}
