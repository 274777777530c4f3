/*
 * Exposes the player's account values and carries out purchases and loadout edits by delegating to
 * three injected controllers: the account metadata controller for currencies, scores and season,
 * the inventory controller for ownership, and the loadout controller for equipped ships,
 * characters, shells and skins. Static data is read only to find a character's default skin.
 * Unique-item purchases check ownership first, then deduct currency, then grant the goods.
 * Soft-currency purchases complete at once, while hard-currency purchases grant the goods inside a
 * continuation on the promise returned by the deduction. Loadout additions check ownership;
 * removals do not.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Functional;

using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;


namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class MetaGameplayController : IMetaGameplayController
    {
        private readonly IAccountMetaDataController mAccountMetaDataController;
        private readonly IInventoryController mInventoryController;
        private readonly ILoadoutController mLoadoutController;
        private IStaticData mStaticData;

        public MetaGameplayController(IAccountMetaDataController accountMetaDataController,
                                      IInventoryController inventoryController,
                                      ILoadoutController loadoutController,
                                      IStaticData staticData)
        {
            mStaticData = staticData;
            mAccountMetaDataController = accountMetaDataController;
            mInventoryController = inventoryController;
            mLoadoutController = loadoutController;
        }

        /// <summary>
        /// These getters read straight through to the account metadata controller with no local
        /// copy, so each read reflects its current state.
        /// </summary>
        public ulong SeasonId
        {
            get { return mAccountMetaDataController.SeasonId; }
        }

        public long SoftCurrency
        {
            get { return mAccountMetaDataController.SoftCurrency; }
        }

        public int EloScore
        {
            get { return mAccountMetaDataController.EloScore; }
        }

        public int Level
        {
            get { return mAccountMetaDataController.Level; }
        }

        public void StartNewSeason(LeagueSeason currentSeason)
        {
            mAccountMetaDataController.SetSeason(currentSeason.Id);
        }

        /// <summary>
        /// This overload also passes league points to UpdateLeaguePoints after setting the season.
        /// The public UpdateLeaguePoints method of this class calls AddLeaguePoints instead.
        /// </summary>
        public void StartNewSeason(ulong currentSeasonId, int leaguePoints)
        {
            mAccountMetaDataController.SetSeason(currentSeasonId);
            mAccountMetaDataController.UpdateLeaguePoints(leaguePoints);
        }

        public IPromise<Nothing> BuyShellsWithSoftCurrency(IEnumerable<ulong> shells, long softCurrencyPrice)
        {
            // Currency is deducted before any shell is added, and each shell is tagged with a
            // soft-currency purchase reason. The returned promise is created already set.
            mAccountMetaDataController.DeductSoftCurrency(softCurrencyPrice);
            shells.Apply(shellId => mInventoryController.AddShell(shellId, "purchase_softcurrency"));

            var promise = new Promise<Nothing>();
            return promise.Set(new Nothing());
        }

        public bool OwnsItem(ulong id)
        {
            return mInventoryController.Items.ContainsAotCompatible(id);
        }

        public void BuyItemWithSoftCurrency(ulong itemId, long softCurrencyPrice)
        {
            // A repeat purchase of an owned item is refused with a warning before any deduction,
            // so the balance is left unchanged.
            if (mInventoryController.Items.ContainsAotCompatible(itemId))
            {
                Logger.Warning("Trying to buy an item with ID = {0} although it is already in the inventory!",
                               itemId);
                return;
            }
            mAccountMetaDataController.DeductSoftCurrency(softCurrencyPrice);

            mInventoryController.AddItem(itemId);
        }

        /// <summary>
        /// These score and currency methods hand the value unchanged to the matching Add method of
        /// the account controller.
        /// </summary>
        public void UpdateEloScore(int eloPoints)
        {
            mAccountMetaDataController.AddEloPoints(eloPoints);
        }

        public void UpdateAiEloScore(int aiEloPoints)
        {
            mAccountMetaDataController.AddAiEloPoints(aiEloPoints);
        }

        public void UpdateLeaguePoints(int leaguePoints)
        {
            mAccountMetaDataController.AddLeaguePoints(leaguePoints);
        }

        public void AddSeasonWins(int matchesWon)
        {
            mAccountMetaDataController.AddSeasonWins(matchesWon);
        }

        public void UpdateSoftCurrency(long softCurrencyValue)
        {
            mAccountMetaDataController.AddSoftCurrency(softCurrencyValue);
        }

        public IPromise<Nothing> BuyShellsWithHardCurrency(IEnumerable<ulong> shells, long hardCurrencyPrice, string buyReason)
        {
            var v = mAccountMetaDataController.DeductHardCurrency(hardCurrencyPrice, buyReason);
            // Shells are granted in the continuation passed to ForwardToNothing on the deduction's
            // promise. The soft-currency path adds them directly.
            return v.ForwardToNothing(p => shells.Apply(shellId => mInventoryController.AddShell(shellId, "purchase_hardcurrency")));
        }

        public IPromise<Nothing> BuyItemWithHardCurrency(ulong itemId, long hardCurrencyPrice, string buyReason)
        {
            // For a duplicate, an already-set promise is returned with no deduction. This has the
            // same shape as a success, so callers cannot tell from the result that nothing was
            // bought.
            if (mInventoryController.Items.ContainsAotCompatible(itemId))
            {
                Logger.Warning("Trying to buy an item with ID = {0} although it is already in the inventory!",
                               itemId);

                var p = new Promise<Nothing>();
                return p.Set(new Nothing());
            }

            var s = mAccountMetaDataController.DeductHardCurrency(hardCurrencyPrice, buyReason);

            // The item is added only in the continuation on the deduction's promise.
            var r = s.ForwardToNothing(p => mInventoryController.AddItem(itemId));
            return r;
        }

        public void AddShipToLoadout(ulong shipId)
        {
            // Ships must be owned; an unowned id throws ArgumentException before the loadout is
            // touched.
            if (!mInventoryController.Items.ContainsAotCompatible(shipId))
                throw new ArgumentException(String.Format("Player does not own ship with id {0}", shipId));
            mLoadoutController.SetShip(shipId);
        }

        public void AddCharacterToLoadout(ulong characterId)
        {
            // Unlike ships and shells, an unowned character only logs a warning and is still added
            // to the loadout.
            if (!mInventoryController.Items.ContainsAotCompatible(characterId))
                Logger.Warning("Player does not own character with id {0}", characterId);
            mLoadoutController.AddCharacter(characterId);
        }

        public void AddShellToLoadout(ulong shellId)
        {
            if (!mInventoryController.Items.ContainsAotCompatible(shellId))
                throw new ArgumentException(String.Format("Player does not own shell with id {0}", shellId));
            mLoadoutController.AddShell(shellId);
        }

        /// <summary>
        /// Removals are passed on without any inventory check.
        /// </summary>
        public void RemoveCharacterFromLoadout(ulong characterId)
        {
            mLoadoutController.RemoveCharacter(characterId);
        }

        public void RemoveShellFromLoadout(ulong shellId)
        {
            mLoadoutController.RemoveShell(shellId);
        }

        public void SetSkinForCharacter(ulong character, ulong skin)
        {
            // The character id is narrowed to int to index the presentation data. This lookup runs
            // before the ownership test.
            var pres = mStaticData.PresentationData.Agents((int)character);

            // A skin is accepted if it is owned or is the character's default skin. For example,
            // an unowned skin equal to DefaultSkin is still set, while any other unowned skin
            // throws.
            if (!mInventoryController.Items.ContainsAotCompatible(skin) && pres.DefaultSkin != skin)
                throw new ArgumentException(String.Format("Player does not own skin with id {0}", skin));

            mLoadoutController.SetSkinForCharacter(character, skin);
        }

        public void SetShipSkin(ulong skin)
        {
            // Ship skins have no default-skin exemption, so any unowned id throws.
            if (!mInventoryController.Items.ContainsAotCompatible(skin))
                throw new ArgumentException(String.Format("Player does not own skin with id {0}", skin));

            mLoadoutController.SetShipSkin(skin);
        }
    }
}
