using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// Provides the ability to get the maps that are featured on the leagues.
    /// </summary>
    public interface ILeagueMapCalculator
    {
        /// <summary>
        /// Gets the map for the current turn.
        /// </summary>
        /// <returns></returns>
        IMapPresentationData CurrentMap();

        /// <summary>
        /// Gets the map for a date.
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        IMapPresentationData GetMapForDate(DateTime now);
    }
}
