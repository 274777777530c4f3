using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    /// <summary>
    /// Implementation of IMetaMissionGameplayController which does nothing and returns neutral responses for all actions. Used for cheats (giving infinite gold) and for
    /// adding shell in dev extras.
    /// </summary>
    [IgnoreForCoverage]
    public class NullMetaMissionGameplayController : IMetaMissionGameplayController, ITutorialProgressController
    {
        /// <summary>
        /// Every query returns a neutral value and every command does nothing, so callers never
        /// need a null check.
        /// </summary>
        public int GetPlayerLevel()
        {
            return 0;
        }

        public string GetAccountName()
        {
            return string.Empty;
        }

        public void AddExperience(int experiencePoints)
        {

        }

        public void AddAiEloScore(int aiEloPoints)
        {

        }

        /// <summary>
        /// Adds a point to the user's elo score based on their victory
        /// </summary>
        /// <param name="eloPoints">Points to add based on the victory</param>
        public void AddEloScore(int eloPoints)
        {

        }

        /// <summary>
        /// Adds a specified number of league points to the record of the user's progression
        /// for this season.
        /// </summary>
        /// <param name="leaguePoints">The number of points to add to the record</param>
        public void AddLeaguePoints(int leaguePoints)
        {

        }

        /// <summary>
        /// Adds a specified number of seasson wins to the record of the user's progression
        /// for this season.
        /// </summary>
        /// <param name="matchesWon">The number of matches won to add to the record</param>
        public void AddSeasonWins(int matchesWon)
        {

        }

        public void AddSoftCurrency(long softCurrencyValue)
		{

		}

        /// <summary>
        /// The maximum balance makes every affordability check pass, which is what gives unlimited
        /// gold.
        /// </summary>
        public long GetSoftCurrencyBalance()
        {
            // Callers adding to this balance would overflow a long, so it must not be summed with
            // other values.
            return long.MaxValue;
        }

        public void AddAetherShell(ulong shell, string reason)
        {

        }

        /// <summary>
        /// Every shell reports as owned, so all shells are usable without being granted.
        /// </summary>
        public bool HasShell(ulong aetherShellId)
        {
            return true;
        }

        public void AddUniqueItem(ulong itemId)
        {

        }

        public void PushTemporaryLoadout(ITemporaryLoadoutController temporaryLoadout)
        {

        }

		public void PopTemporaryLoadout()
        {

        }

        public void AddMissionBonusPoints(int missionBonusPoints)
        {
        }

        public void UseShell(ulong aetherShellId)
        {

		}

        public void UpdateCurrentTutorialSavePoint(long savePoint)
        {
            
        }
    }
}
