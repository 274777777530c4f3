/*
 * Keeps the rate dialogue trigger achievement entries in a private list. The
 * identifiable-container base class reads that list through Source, and the member map hands the
 * same list to serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class RateDialogueTriggerAchievementContainer : AContainerOfIdentifiables<RateDialogueTriggerAchievementData>, IJsonSerializableObject
    {
        /// <summary>
        /// The field is readonly, so the list object is never replaced and only its contents
        /// change.
        /// </summary>
        readonly IList<RateDialogueTriggerAchievementData> mRateDialogueTriggerAchievementData =
            new List<RateDialogueTriggerAchievementData>();

        protected override IEnumerable<RateDialogueTriggerAchievementData> Source => mRateDialogueTriggerAchievementData;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The serialized name is given explicitly, and the lambda lets the builder reach the
            // private field.
            return new MemberMapBuilder<RateDialogueTriggerAchievementContainer>(this)
                      .List("RateDialogueTriggerAchievementData", c => c.mRateDialogueTriggerAchievementData)
                      .Build();
        }

        /// <summary>
        /// Appends the entry as given, with no check for null or for a repeated Id.
        /// </summary>
        public void Add(RateDialogueTriggerAchievementData achievement)
        {
            mRateDialogueTriggerAchievementData.Add(achievement);
        }
    }
}
