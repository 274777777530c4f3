/*
 * Holds the progress of one daily quest slot. A new instance starts with no current achievement
 * and no completions. LastClaimDate is set to tick zero in UTC, which is the earliest possible
 * date.
 */
using System;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account
{
    public class AccountDailyQuestSlotData
    {
        public AccountDailyQuestSlotData()
        {
            CurrentAchievement = 0;
            CompletedAchievementsCount = 0;
            LastClaimDate = new DateTime(0, DateTimeKind.Utc);
        }

        public ulong CurrentAchievement { get; set; }
        public int CompletedAchievementsCount { get; set; }
        public DateTime LastClaimDate { get; set; }
    }
}
