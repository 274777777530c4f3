using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	/// <summary>
	/// This interface provides helper methods to modify the metagame sesitive account data.
	/// </summary>
	public interface IAccountMetaDataController:ITutorialProgressController
    {
        /// <summary>
        /// Current experience level for this User Object.
        /// </summary>
        int Level { get; }
        /// <summary>
        /// Current experience for this User Object.
        /// </summary>
        int Experience { get; }
        /// <summary>
        /// xp for next level.
        /// </summary>
        int ExperienceRequired { get; }
        /// <summary>
        /// Represents the current eloScores for this User Object.
        /// </summary>
        int EloScore { get; }
        /// <summary>
        /// Current active season played by the player. 
        /// </summary>

        ulong SeasonId { get; }
        /// <summary>
        /// Represents the current amount of soft currency that the User has. 
        /// </summary>
        long SoftCurrency { get; }
        /// <summary>
        /// Returns true if a account has been initialized and false otherwise.
        /// </summary>
        bool AccountInitialized { get; }
        /// <summary>
        /// The tick of the last savepoint during tutorial.
        /// </summary>
        long LastTutorialSavePoint { get; }

        /// <summary>
        /// The last (utc) rotation switch.
        /// </summary>
        long LastRotationSwitch { get; }

        /// <summary>
        /// The id of all done "ads-ratedialogue-triggering" achievements
        /// </summary>
        IEnumerable<int> TriggeredRateDialogueAchievements { get; }

        /// <summary>
        /// The ids of all seen "ad-ratedialogue-triggering" achievements
        /// </summary>
        IEnumerable<int> SeenRateDialogueAchievements { get; }
        
        /// <summary>
        /// Flags whether the player has already rated the game
        /// </summary>
        bool HasAlreadyRatedTheGame { get; }
        /// <summary>
        /// Gets the name of the account
        /// </summary>
        string AccountName { get; }
        /// <summary>
        /// Gets the current amount of BPs that the player possesses to get achievement rewards
        /// </summary>
        int MissionBonusPoints { get; }

        /// <summary>
        /// Flags that the account has the specified season id.
        /// </summary>
        void SetSeason(ulong id);

        /// <summary>
        /// Records the start of the charge generation period, given in ticks.
        /// </summary>
        void UpdateChargGenerationPeriodStart(long ticks);

        /// <summary>
        /// Deducts soft currency.
        /// </summary>
        void DeductSoftCurrency(long amount);

        /// <summary>
        /// Hard currency is deducted asynchronously with a reason, unlike the immediate deduction
        /// of soft currency.
        /// </summary>
        IPromise<Nothing> DeductHardCurrency(long amount, string reason);

        /// <summary>
        /// Adds experience to the user abject.
        /// </summary>
        void AddExperience(int experience);

        /// <summary>
        /// Adds league points to the user object.
        /// </summary>
        void AddLeaguePoints(int leaguePoints);

        /// <summary>
        /// Adds Eloscore points to the user object.
        /// </summary>
        void AddEloPoints(int eloPoints);

        /// <summary>
        /// Adds Ai Elo score points
        /// </summary>
        void AddAiEloPoints(int aiEloPoints);

        /// <summary>
        /// Adds seasonwins to the user user object.
        /// </summary>
        void AddSeasonWins(int matchesWon);

        /// <summary>
        /// Adds softCurrency to the user object.
        /// </summary>
        void AddSoftCurrency(long softCurrencyValue);

        /// <summary>
        /// Updates name.
        /// </summary>
        void UpdateAccountName(string name);

        /// <summary>
        /// Updates level.
        /// </summary>
        void UpdateLevel(int level);

        /// <summary>
        /// Updates leaguePoints.
        /// </summary>
        void UpdateLeaguePoints(int leaguePoints);

        /// <summary>
        /// Updates experience.
        /// </summary>
        void UpdateExperience(int experience);

        /// <summary>
        /// Updates experienceRequired.
        /// </summary>
        void UpdateExperienceRequired(int experienceRequired);

        /// <summary>
        /// Stores the time of the last rotation switch, given in ticks, as read back through
        /// LastRotationSwitch.
        /// </summary>
        void UpdateLastRotationSwitch(long ticks);

        /// <summary>
        /// Marks an "ad-ratedialogue-triggering" as done
        /// </summary>
        void MarkRateDialogueAchievementAsTriggered(int id);

        /// <summary>
        /// Marks the game as already rated by the player
        /// </summary>
        void MarkAsAlreadyRatedTheGame();

        /// <summary>
        /// This method should be called when the Player has seen all triggered "ad-ratedialogue-triggering" achievement scrollableAdText
        /// </summary>
        void MarkTriggeredRateDialogueAchievementsAsSeen();

        /// <summary>
        /// Adds bp to the user object
        /// </summary>
        void AddMissionBonusPoints(int missionBonusPoints);

        /// <summary>
        /// Resets bp amount of user to set value
        /// </summary>
        void SetMissionBonusPoints(int missionBonusPoints);

        /// <summary>
        /// Gets the client app key name
        /// </summary>
        string ClientAppKeyName { get; }
    }
}
