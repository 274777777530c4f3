/*
 * Holds an integer ID and three long values, ShowOnAchievement, UnlockOnAchievement and
 * HideOnAchievement, as plain get/set properties with no validation. GetMemberMap exposes all four
 * to the JSON layer by name.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class AchievementFeatureUnlockRequirement : IJsonSerializableObject
    {
        //JSON
        private int id;
        private long showOnAchievement;
        private long unlockOnAchievement;
        private long hideOnAchievement;

        public int ID
        {
            get => id;
            set => id = value;
        }

        public long ShowOnAchievement
        {
            get => showOnAchievement;
            set => showOnAchievement = value;
        }

        public long UnlockOnAchievement
        {
            get => unlockOnAchievement;
            set => unlockOnAchievement = value;
        }

        public long HideOnAchievement
        {
            get => hideOnAchievement;
            set => hideOnAchievement = value;
        }

        /// <summary>
        /// Registers all four properties by name string, so each string must match its property
        /// exactly.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<AchievementFeatureUnlockRequirement>(this)
                .Property("ID")
                .Property("ShowOnAchievement")
                .Property("UnlockOnAchievement")
                .Property("HideOnAchievement").Build();
        }
    }
}
