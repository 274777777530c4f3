/*
 * Serves mission gameplay by passing experience, scores, league points, wins, currency, bonus
 * points and tutorial progress to the account controller, and by granting shells and items through
 * the inventory controller. It also tracks which shells may still be used: a shell counts as
 * available when the active loadout holds it and it has not been recorded as used. At most one
 * temporary loadout can be set at a time. While it is set, it replaces the regular loadout for
 * that check, and it must be popped before another can be pushed.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class MetaMissionGameplayController: IMetaMissionGameplayController, ITutorialProgressController
    {
        private readonly IAccountMetaDataController mAccountMetaDataController;
        private readonly IInventoryController mInventoryController;
        private readonly ILoadoutController mLoadoutController;
        private ITemporaryLoadoutController mTemporaryLoadout;
        /// <summary>
        /// Holds the shells recorded by UseShell, duplicates included. Nothing in this class
        /// removes entries, so a used shell stays unavailable for the life of the instance, even
        /// across temporary loadout changes.
        /// </summary>
        private readonly IList<ulong> mUsedShells = new List<ulong>();

        public MetaMissionGameplayController(IAccountMetaDataController accountMetaDataController, 
                                             IInventoryController inventoryController,
                                             ILoadoutController loadoutController)
        {
            mAccountMetaDataController = accountMetaDataController;
            mInventoryController = inventoryController;
            mLoadoutController = loadoutController;
        }

        public int GetPlayerLevel()
        {
            return mAccountMetaDataController.Level;
        }

        public void AddExperience(int experiencePoints)
        {
            mAccountMetaDataController.AddExperience(experiencePoints);
        }

        public void AddAiEloScore(int aiEloPoints)
        {
            mAccountMetaDataController.AddAiEloPoints(aiEloPoints);
        }

        public void AddEloScore(int eloPoints)
        {
            mAccountMetaDataController.AddEloPoints(eloPoints);
        }

        public void AddLeaguePoints(int leaguePoints)
        {
            mAccountMetaDataController.AddLeaguePoints(leaguePoints);
        }

        public void AddSeasonWins(int matchesWon)
        {
            mAccountMetaDataController.AddSeasonWins(matchesWon);
        }

        public void AddSoftCurrency(long softCurrencyValue)
        {
            mAccountMetaDataController.AddSoftCurrency(softCurrencyValue);
        }

        public long GetSoftCurrencyBalance()
        {
            return mAccountMetaDataController.SoftCurrency;
        }

        public void PushTemporaryLoadout(ITemporaryLoadoutController temporaryLoadout)
        {
            // Pushing while a temporary loadout is set throws instead of replacing it, so
            // PopTemporaryLoadout must be called first.
            if (mTemporaryLoadout != null)
                throw new InvalidOperationException("MetaMissionGameplayController.PushTemporaryLoadout(): " +
                                                    "There is already a loadout set!");
            mTemporaryLoadout = temporaryLoadout;
        }

        public void PopTemporaryLoadout()
        {
            // Popping when none is set is allowed and leaves the field null. The used-shell list
            // is not touched.
            mTemporaryLoadout = null;
        }

        public void AddMissionBonusPoints(int missionBonusPoints)
        {
            mAccountMetaDataController.AddMissionBonusPoints(missionBonusPoints);
        }

        public void AddAetherShell(ulong shell, string reason)
        {
            mInventoryController.AddShell(shell, reason);
        }

        public void UseShell(ulong aetherShellId)
        {
            mUsedShells.Add(aetherShellId);
        }

        public bool HasShell(ulong aetherShellId)
        {
            // Example: with a temporary loadout holding shell 5, HasShell(5) is true until
            // UseShell(5) is called. After PopTemporaryLoadout the regular loadout is consulted
            // instead, but 5 stays in the used list and still reports false.
            return (mTemporaryLoadout != null ? mTemporaryLoadout.HasShell(aetherShellId) : mLoadoutController.HasShellEquippedInLoadout(aetherShellId)) && !mUsedShells.Contains(aetherShellId);
        }

        public void AddUniqueItem(ulong itemId)
        {
            mInventoryController.AddItem(itemId);
        }


        public string GetAccountName()
        {
            return mAccountMetaDataController.AccountName;
        }

        public void UpdateCurrentTutorialSavePoint(long savePoint)
        {
            mAccountMetaDataController.UpdateCurrentTutorialSavePoint(savePoint);
        }
    }
}
