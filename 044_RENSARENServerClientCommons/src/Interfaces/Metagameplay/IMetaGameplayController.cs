/*
 * Declares the metagameplay controller: read-only season id, soft currency, Elo and level, season
 * starts, soft- and hard-currency purchases of shells and items, ownership checks, score and
 * currency updates, and loadout edits. Every shell purchase and every hard-currency purchase
 * returns a promise, while BuyItemWithSoftCurrency and the update methods return void.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IMetaGameplayController
    {
        #region properties
        ulong SeasonId { get; }

        long SoftCurrency { get; }

        int EloScore { get; }

        int Level { get; }

        #endregion

        /// <summary>
        /// Operation to start a new season retaining the leaugepoints but resetting the matches
        /// </summary>
        /// <param name="currentSeason"></param>
        void StartNewSeason(LeagueSeason currentSeason);
        /// <summary>
        /// Takes the season id and league points directly instead of a LeagueSeason.
        /// </summary>
        void StartNewSeason(ulong currentSeasonId, int leaguePoints);
        IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> BuyShellsWithSoftCurrency(IEnumerable<ulong> shellsInPackage, long softCurrencyPrice);
        bool OwnsItem(ulong id);
        /// <summary>
        /// Completes synchronously, unlike the shell purchase with soft currency, which returns a
        /// promise.
        /// </summary>
        void BuyItemWithSoftCurrency(ulong itemId, long softCurrencyPrice);
        void UpdateEloScore(int eloPoints);
        void UpdateAiEloScore(int aiEloPoints);
        void UpdateLeaguePoints(int leaguePoints);
        void AddSeasonWins(int matchesWon);
        void UpdateSoftCurrency(long softCurrencyValue);
        /// <summary>
        /// Unlike the soft-currency purchases, the hard-currency ones also take a buy reason
        /// string.
        /// </summary>
        IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> BuyShellsWithHardCurrency(IEnumerable<ulong> ids, long price, string buyReason);
        IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> BuyItemWithHardCurrency(ulong id, long price, string buyReason);
	    void AddShipToLoadout(ulong shipId);
	    void AddCharacterToLoadout(ulong characterId);
	    void AddShellToLoadout(ulong shellId);
	    void RemoveCharacterFromLoadout(ulong characterId);
	    void RemoveShellFromLoadout(ulong shellId);
	    void SetSkinForCharacter(ulong character, ulong skin);
	    void SetShipSkin(ulong skin);
	}
}
