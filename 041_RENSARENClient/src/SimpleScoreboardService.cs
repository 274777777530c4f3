/*
 * Reads pages and per-identity scores from one scoreboard alias through IScoreService and returns
 * promises.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using RENSAREN.Client.Interfaces;
using RENSAREN.Core.Compability.Utilities;

namespace RENSAREN.Client
{
    public class SimpleScoreboardService : ISimpleScoreboardService
    {
        private readonly IScoreService mScoreService;
        private readonly string mScoreBoardAlias;

        public SimpleScoreboardService(IScoreService scoreService, string scoreBoardAlias)
        {
            mScoreBoardAlias = scoreBoardAlias;
            mScoreService = scoreService;
        }

        public IPromise<IEnumerable<Score>> GetPage(int pageStartIndex, int pageLength)
        {
            // The start index and length are passed to GetWindow unchecked.
            return mScoreService.GetWindow(mScoreBoardAlias, pageStartIndex, pageLength);
        }

        public IPromise<Score> GetScoreOfIdentity(System.Guid identityId)
        {
            var p = new Promise<Score>();
            // The GUID is sent in its default hyphenated string form, and only the first score
            // returned is kept. An empty result makes First throw InvalidOperationException inside
            // the mapping.
            return mScoreService
                .GetScoresForEntity(identityId.ToString(), mScoreBoardAlias)
                .ForwardTo(p, s => s.First())
                .LogError();
        }
    }
}
