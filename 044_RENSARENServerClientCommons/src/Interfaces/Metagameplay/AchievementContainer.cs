/*
 * Keeps achievements in insertion order in a private list. The same list backs the base
 * container's Source, the lookup by service id and serialization. Because of this, anything added
 * with Add shows up in all three.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class AchievementContainer : AContainerOfIdentifiables<AchievementData>, IJsonSerializableObject
    {
        readonly IList<AchievementData> mAchievements = new List<AchievementData>();

        protected override IEnumerable<AchievementData> Source
        {
            get { return mAchievements; }
        }

        public void Add(AchievementData achievement)
        {
            mAchievements.Add(achievement);
        }

        /// <summary>
        /// Scans the list in order and returns the first achievement whose ServiceId matches. If
        /// two share a ServiceId, the one added first wins. If none match, it returns the default
        /// value, null.
        /// </summary>
        public AchievementData GetByServiceId(long serviceId)
        {
            return mAchievements.FirstOrDefaultAotCompatible(a => a.ServiceId == serviceId);
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Serializes the private list under the key "Achievements" instead of under a
            // property.
            return new MemberMapBuilder<AchievementContainer>(this)
                .List("Achievements", c => c.mAchievements)
                .Build();
        }
    }
}
