/*
 * Implements the metamission and tutorial progress interfaces for an AI-controlled player.
 * Experience, rating, league, currency, item and loadout calls all return without effect, and the
 * account name, level and soft currency balance are fixed values. The only state is a private list
 * of aether shell IDs taken from the constructor: HasShell checks membership in it and UseShell
 * removes entries from it, so a shell used once reads as absent afterwards unless its ID was
 * supplied more than once.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    /// <summary>
    /// The metamission gameplay controller represents the logic that is invoked from the metagameplay when it is required to do actions when the player
    /// performance in the mission.
    /// </summary>
    public class AIMetaMissionGameplayController : IMetaMissionGameplayController, ITutorialProgressController
    {
        /// <summary>
        /// A private list built from the constructor argument, so removals in UseShell do not
        /// change the caller's collection; duplicates are kept.
        /// </summary>
        private List<ulong> mAetherShellIDs;

        public AIMetaMissionGameplayController(IEnumerable<ulong> aetherShellIDs)
        {
            // ToList enumerates the sequence once, so a lazy source is evaluated only here.
            mAetherShellIDs = aetherShellIDs.ToList();
        }

        /// <inheritdoc />
        public void UpdateCurrentTutorialSavePoint(long savePoint)
        {
            // Tutorial progress is not recorded for this player; the call has no effect.
            return;
        }

        #region nobots
        /// <inheritdoc />
        public string GetAccountName()
        {
            return "AI";
        }

        /// <inheritdoc />
        public int GetPlayerLevel()
        {
            // A fixed level, not backed by any state.
            return 41;
        }

        /// <inheritdoc />
        public void AddExperience(int experiencePoints) { return; }

        /// <inheritdoc />
        public void AddAiEloScore(int aiEloPoints) { return; }

        /// <inheritdoc />
        public void AddEloScore(int eloPoints) { return; }

        /// <inheritdoc />
        public void AddLeaguePoints(int leaguePoints) { return; }

        /// <inheritdoc />
        public void AddSeasonWins(int matchesWon) { return; }

        /// <inheritdoc />
        public void AddSoftCurrency(long softCurrencyValue) { return; }

        /// <inheritdoc />
        public long GetSoftCurrencyBalance()
        {
            return 41;
        }

        /// <inheritdoc />
        public void AddAetherShell(ulong shell, string reason) { return; }

        /// <inheritdoc />
        public bool HasShell(ulong aetherShellId) { return mAetherShellIDs.Contains(aetherShellId); }

        /// <inheritdoc />
        public void AddUniqueItem(ulong itemId) { return; }

        /// <inheritdoc />
        public void PushTemporaryLoadout(ITemporaryLoadoutController temporaryLoadout) { return; }

        /// <inheritdoc />
        public void PopTemporaryLoadout() { return; }

        /// <inheritdoc />
        public void AddMissionBonusPoints(int missionBonusPoints) { return; }
        #endregion

        /// <inheritdoc />
        public void UseShell(ulong aetherShellId)
        {
            // List.Remove deletes only the first matching entry and does nothing if the ID is
            // absent. If the ID was listed twice, HasShell still returns true after one use.
            mAetherShellIDs.Remove(aetherShellId);
        }
    }
}
