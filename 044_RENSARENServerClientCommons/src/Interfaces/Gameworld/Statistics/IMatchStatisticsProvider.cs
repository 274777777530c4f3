using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// This interface is used to access match specific information.
    /// </summary>
    public interface IMatchStatisticsProvider
    {
        /// <summary>
        /// Returns the match duration as time span.
        /// </summary>
        /// <returns>A match duration.</returns>
        TimeSpan GetDuration();

        /// <summary>
        /// Returns the actual turn.
        /// </summary>
        /// <returns>The turn number.</returns>
        int GetTurnCount();

        /// <summary>
        /// Returns the current remaining (from 100 to 0) core health of the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>Core health.</returns>
        int GetCoreHealthLeft(ulong playerId);

        /// <summary>
        /// Returns the count of champinions killed by the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>Km count.</returns>
        int GetChampionsKilled(ulong playerId);

        /// <summary>
        /// Provides the mission statistic attribute "Damage To Ship" for the provided player id.
        /// </summary>
        /// <param name="playerId">Yhe id of the player to provide the reuired statistics data for</param>
        /// <returns>The mission statistic attribute "Damage To Ship" for the provided player id.</returns>
        int GetDamageToShip(ulong playerId);

        /// <summary>
        /// Provides the mission statistic attribute "Damage To Champions" for the provided player id.
        /// </summary>
        /// <param name="playerId">Yhe id of the player to provide the reuired statistics data for</param>
        /// <returns>The mission statistic attribute "Damage To Champions" for the provided player id.</returns>
        int GetDamageToChampions(ulong playerId);

        /// <summary>
        /// Returns the turn time  of the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>Seconds.</returns>
        int GetTurnTime(ulong playerId);

        /// <summary>
        /// Returns the number of aethershells used by the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>Aethershell count.</returns>
        int GetShellCountUsed(ulong playerId);

        /// <summary>
        /// Returns the names of the aethershells used by the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>A list of strings.</returns>
        List<string> GetShellNamesUsed(ulong playerId);

        /// <summary>
        /// Returns the winner player id.
        /// </summary>
        /// <returns>The id of the winner player.</returns>
        ulong GetWinnerPlayerId();

        /// <summary>
        /// Returns the loser player id.
        /// </summary>
        /// <returns>The id of the loser player.</returns>
        ulong GetLoserPlayerId();

        /// <summary>
        /// Returns the ship name with the given player id.
        /// </summary>
        /// <param name="playerId">The ID of the player that is represented by the ship.</param>
        /// <returns>A ship name.</returns>
        string GetShipName(ulong playerId);

        /// <summary>
        /// Returns the player name.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>A player name.</returns>
        string GetPlayerName(ulong playerId);

        /// <summary>
        /// Returns true in case the player fullfills the requirement.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>A boolean.</returns>
        bool IsShipwrecker(ulong playerId);

        /// <summary>
        /// Returns true in case the player fullfills the requirement.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>A boolean.</returns>
        bool IsQuickThinker(ulong playerId);

        /// <summary>
        /// Returns true in case the player fullfills the requirement.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <returns>A boolean.</returns>
        bool IsHelpingHand(ulong playerId);
    }
}
