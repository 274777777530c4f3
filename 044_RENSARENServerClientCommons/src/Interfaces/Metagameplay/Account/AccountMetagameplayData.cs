/*
 * Holds an account's level, experience, ratings, currency, rate-dialogue state and daily quests as
 * plain get/set properties over private fields. GetMemberMap describes these properties to the
 * JSON layer so a serializer can read and write each one by name. The constructor seeds only the
 * two achievement arrays. Every other reference member, including ActiveDailyQuests, stays null
 * until a caller or the deserializer sets it. ToString renders a subset of the members as one line
 * of text.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account
{
    public class AccountMetagameplayData : IAccountMetagameplayData, IJsonSerializableObject
    {
        private int playerLevel;
        private int playerXp;
        private int playerXpRequired;
        private int eloScore;
        private int aiEloScore;
        private string accountName;
        private SeasonAccountData seasonAccountData;
        private long softCurrency;
        private long lastTutorialSavePoint;
        private long lastRotationSwitch;
        /// <summary>
        /// The constructor starts this as an empty array rather than null, but a setter can still
        /// replace it with null.
        /// </summary>
        private int[] triggeredRateDialogueAchievements;
        private int[] seenRateDialogueAchievements;
        private bool hasAlreadyRatedTheGame;
        private int missionBonusPoints;
        private AccountDailyQuestSlotData[] activeDailyQuests;

        public int Level
        {
            get => playerLevel;
            set => playerLevel = value;
        }

        public int Experience
        {
            get => playerXp;
            set => playerXp = value;
        }

        public int ExperienceRequired
        {
            get => playerXpRequired;
            set => playerXpRequired = value;
        }

        public int EloScore
        {
            get => eloScore;
            set => eloScore = value;
        }

        public int AiEloScore
        {
            get => aiEloScore;
            set => aiEloScore = value;
        }

        public string AccountName
        {
            get => accountName;
            set => accountName = value;
        }

        public SeasonAccountData SeasonAccountData
        {
            get => seasonAccountData;
            set => seasonAccountData = value;
        }

        public long SoftCurrency
        {
            get => softCurrency;
            set => softCurrency = value;
        }

        public long LastTutorialSavePoint
        {
            get => lastTutorialSavePoint;
            set => lastTutorialSavePoint = value;
        }

        public long LastRotationSwitch
        {
            get => lastRotationSwitch;
            set => lastRotationSwitch = value;
        }

        public int[] TriggeredRateDialogueAchievements
        {
            get => triggeredRateDialogueAchievements;
            set => triggeredRateDialogueAchievements = value;
        }

        public int[] SeenRateDialogueAchievements
        {
            get => seenRateDialogueAchievements;
            set => seenRateDialogueAchievements = value;
        }

        public bool HasAlreadyRatedTheGame
        {
            get => hasAlreadyRatedTheGame;
            set => hasAlreadyRatedTheGame = value;
        }

        public int MissionBonusPoints
        {
            get => missionBonusPoints;
            set => missionBonusPoints = value;
        }

        public AccountDailyQuestSlotData[] ActiveDailyQuests
        {
            get => activeDailyQuests;
            set => activeDailyQuests = value;
        }

        /// <summary>
        /// Lists fourteen members by their property names as strings, which the compiler does not
        /// check, so renaming a property means changing its string here too. ActiveDailyQuests is
        /// registered through Entry with an explicit getter and setter lambda instead of by name.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<AccountMetagameplayData>(this)
                .Property("Level")
                .Property("Experience")
                .Property("ExperienceRequired")
                .Property("EloScore")
                .Property("AiEloScore")
                .Property("AccountName")
                .Property("SeasonAccountData")
                .Property("SoftCurrency")
                .Property("LastTutorialSavePoint")
                .Property("LastRotationSwitch")
                .Property("TriggeredRateDialogueAchievements")
                .Property("SeenRateDialogueAchievements")
                .Property("HasAlreadyRatedTheGame")
                .Property("MissionBonusPoints")
                .Entry("ActiveDailyQuests", d => d.ActiveDailyQuests, (d, v) => d.ActiveDailyQuests = v).Build();
        }

        /// <summary>
        /// Gives both achievement arrays a zero-length value, so code reading them on a new
        /// instance can iterate without a null check. The remaining arrays and objects are not
        /// created here.
        /// </summary>
        public AccountMetagameplayData()
        {
            this.TriggeredRateDialogueAchievements=new int[0];
            this.SeenRateDialogueAchievements=new int[0];
        }

        /// <summary>
        /// Covers only nine members and leaves out the tutorial, rotation, rate-dialogue and
        /// mission bonus fields. ActiveDailyQuests and every element in it must be non-null,
        /// because Select enumerates the array and calls ToString on each entry. Two quests whose
        /// ToString gives A and B are joined as "A,B" with no space.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Level: {0}, Experience: {1}, ExperienceRequired: {2}, " +
                "EloScore: {3}, AiEloScore: {4}, AccountName: {5}, SeasonAccountData: {6}" +
                ", SoftCurrency: {7}, ActiveDailyQuests: {8}",
                Level,
                Experience,
                ExperienceRequired,
                EloScore,
                AiEloScore,
                AccountName,
                SeasonAccountData,
                SoftCurrency,
                string.Join(",", ActiveDailyQuests.Select(m => m.ToString()).ToArray()));
        }
    }
}
