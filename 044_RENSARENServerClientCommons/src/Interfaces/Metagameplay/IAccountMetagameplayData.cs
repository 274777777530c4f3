/*
 * Declares the JSON-serializable, fully settable account record for metagameplay: level and
 * experience, player and AI Elo scores, name, season data, soft currency, tutorial and rotation
 * markers, rate-dialogue tracking, mission bonus points and active daily quest slots.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IAccountMetagameplayData : IJsonSerializableObject
    {
        #region properties
        #region level and elo
        int Level { get; set; }

        int Experience { get; set; }

        int ExperienceRequired { get; set; }

        int EloScore { get; set; }

        int AiEloScore { get; set; }
        #endregion

        string AccountName { get; set; }

        SeasonAccountData SeasonAccountData { get; set; }

        long SoftCurrency { get; set; }

        /// <summary>
        /// Stored as a long, matching the savePoint type taken by UpdateCurrentTutorialSavePoint.
        /// </summary>
        long LastTutorialSavePoint { get; set; }

        long LastRotationSwitch { get; set; }

        int[] TriggeredRateDialogueAchievements { get; set; }

        int[] SeenRateDialogueAchievements { get; set; }

        bool HasAlreadyRatedTheGame { get; set; }

        int MissionBonusPoints { get; set; }

        #region daily missions
        AccountDailyQuestSlotData[] ActiveDailyQuests { get; set; }
        #endregion
        #endregion
    }
}
