namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// This interface is used to update the match statistics.
    /// </summary>
    public interface IMatchStatisticsSetter
    {
        /// <summary>
        /// Updates the turn time of the player.
        /// </summary>
        /// <param name="playerId">The ID of the player.</param>
        /// <param name="turnTime">The new turn time.</param>
        void SetTurnTime(ulong playerId, int turnTime);

        /// <summary>
        /// Updates the id of the loser player.
        /// </summary>
        /// <param name="loserPlayerId">The ID of the loser player.</param>
        void SetLoserPlayerId(ulong loserPlayerId);

        /// <summary>
        /// Updates the id of the winner player.
        /// </summary>
        /// <param name="winnerPlayerId">The ID of the winner player.</param>
        void SetWinnerPlayerId(ulong winnerPlayerId);
    }
}
