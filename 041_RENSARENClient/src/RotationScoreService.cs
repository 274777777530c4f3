using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using RENSAREN.Client.Interfaces;

namespace RENSAREN.Client
{
    /// <summary>
    /// Reads rotation scores from the data mining score service; unlike SeasonScoreService the
    /// caller names the score type, and the scores are passed on unchanged.
    /// </summary>
    public sealed class RotationScoreService : IRotationScoreService
    {
        private readonly IScoreService mScoreService;

        public RotationScoreService(IScoreService scoreService)
        {
            mScoreService = scoreService;
        }

        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width)
        {
            return mScoreService.GetWindowAroundEntity(scoreType, entityId, width);
        }
    }
}
