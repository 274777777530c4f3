/*
 * Holds the static definition of one daily quest slot: the achievement that unlocks it, the
 * allowed and initial achievements, and a hard currency price. GetMemberMap lists the members for
 * JSON serialization. The explicit interface properties expose the arrays as IEnumerable<ulong>.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;

namespace RENSAREN.ServerClientCommons.Metagameplay.DailyMissions
{
    public class DailyQuestSlotData :   IDailyQuestSlotData, IJsonSerializableObject
    {
        public ulong UnlockAchievement { get; set; }
        public ulong[] AllowedAchievements { get; set; }
        public ulong[] InitialAchievements { get; set; }
        public int BuyNewHardCurrencyPrice { get; set; }

        /// <summary>
        /// Returns the same array instance, not a copy; a null array stays null.
        /// </summary>
        IEnumerable<ulong> IDailyQuestSlotData.AllowedAchievements
        {
            get { return AllowedAchievements; }
        }

        IEnumerable<ulong> IDailyQuestSlotData.InitialAchievements
        {
            get { return InitialAchievements; }
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Scalar properties are registered by name through Property, so renaming one requires
            // changing its string here. The arrays go through Entry with explicit getter and
            // setter delegates.
            return new MemberMapBuilder<DailyQuestSlotData>(this)
                .Property("UnlockAchievement")
                .Entry("AllowedAchievements", d => d.AllowedAchievements, (d, v) => d.AllowedAchievements = v)
                .Entry("InitialAchievements", d => d.InitialAchievements, (d, v) => d.InitialAchievements = v)
                .Property("BuyNewHardCurrencyPrice")
                .Build();
        }
    }
}
