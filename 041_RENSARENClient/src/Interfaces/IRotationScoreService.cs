using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;

namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// Get scores by score type.
    /// </summary>
    /// <remarks>
    /// Queries to Score Service have a score type asociated.
    /// This service reads a window of scores around an entity.
    /// </remarks>
    public interface IRotationScoreService
    {
        /// <summary>
        /// Returns up to width scores around the given entity for a score type.
        /// </summary>
        IPromise<IEnumerable<Score>> GetWindowAroundEntity( long scoreType, string entityId, int width );
    }
}
