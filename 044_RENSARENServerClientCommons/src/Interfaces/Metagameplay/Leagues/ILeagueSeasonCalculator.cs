using RENSAREN.Core.Compability.Time;
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// Provides the ability to get information about leagues
    /// </summary>
    public interface ILeagueSeasonCalculator
    {
        /// <summary>
        /// Gets the current seasion for a specified league
        /// </summary>
        /// <param name="league"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        LeagueSeason CurrentSeason(League league, ATimeProvider time);

        /// <summary>
        /// Gets the next seasion for a specified league
        /// </summary>
        /// <param name="league"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        LeagueSeason NextSeason(League league, ATimeProvider time);

        /// <summary>
        /// Gets the previous seasion for a specified league
        /// </summary>
        /// <param name="league"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        LeagueSeason PreviousSeason(League league, ATimeProvider time);

        /// <summary>
        /// Gets the Current season for a specified DateTime
        /// </summary>
        /// <param name="league"></param>
        /// <param name="now"></param>
        /// <returns></returns>
        LeagueSeason CurrentSeason(League league, DateTime now);
    }
}
