namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Provides integration functionality that can be fused into a metagameplay mission.
    /// </summary>
    public interface IMetaMissionGameplayController : ITutorialProgressController
    {
        #region methods

        /// <summary>
        /// Gets the account name.
        /// </summary>
        /// <returns>the account name</returns>
        string GetAccountName();

        /// <summary>
        /// Gets the player level.
        /// </summary>
        /// <returns>the player profile</returns>
        int GetPlayerLevel();

        /// <summary>
        /// Adds experience to the users profile.
        /// </summary>
        /// <param name="experiencePoints">The experience points.</param>
        void AddExperience(int experiencePoints);

        /// <summary>
        /// Adds the ai elo score.
        /// </summary>
        /// <param name="aiEloPoints">The ai elo points.</param>
        void AddAiEloScore(int aiEloPoints);

        /// <summary>
        /// Adds the elo score.
        /// </summary>
        /// <param name="eloPoints">The elo points.</param>
        void AddEloScore(int eloPoints);

        /// <summary>
        /// Adds the league points.
        /// </summary>
        /// <param name="leaguePoints">The league points.</param>
        void AddLeaguePoints(int leaguePoints);

        /// <summary>
        /// Adds the season wins.
        /// </summary>
        /// <param name="matchesWon">The matches won.</param>
        void AddSeasonWins(int matchesWon);
        /// <summary>
        /// Adds the soft currency.
        /// </summary>
        /// <param name="softCurrencyValue">The soft currency value.</param>
        void AddSoftCurrency(long softCurrencyValue);

        /// <summary>
        /// Gets the soft currency balance.
        /// </summary>
        /// <returns>current balance</returns>
        long GetSoftCurrencyBalance();

        /// <summary>
        /// Adds the aether shell.
        /// </summary>
        void AddAetherShell(ulong shell, string reason);

        /// <summary>
        /// Checks if a user has a shell.
        /// </summary>
        bool HasShell(ulong aetherShellId);

        /// <summary>
        /// Adds a unique item to the users inventory.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        void AddUniqueItem(ulong itemId);

        /// <summary>
        /// Replaces the current loadout without extracting anything from persistence.
        /// All requests from the client to gameplay controller loadout will go through this Loadout until it is popped back out.
        /// This is so that all client side logic can stay the same without the need be aware of a temporary loadout
        /// </summary>
        /// <param name="temporaryLoadout">The temporary loadout to use as loadout.</param>
        void PushTemporaryLoadout(ITemporaryLoadoutController temporaryLoadout);

        /// <summary>
        /// Pops the current temporary loadout and reverts to old loadout.
        /// </summary>
        void PopTemporaryLoadout();

        /// <summary>
        /// Amount may be negative, as IMissionBonusPointsReward allows.
        /// </summary>
        void AddMissionBonusPoints(int missionBonusPoints);

        /// <summary>
        /// Spends one shell during a mission; this is not the same as the loadout HasShell check.
        /// </summary>
        void UseShell(ulong aetherShellId);
        #endregion
    }
}
