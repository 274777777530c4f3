/*
 * Collects main-goal achievement ids in a list of 64-bit integers and exposes that list for JSON
 * serialization through GetMemberMap. The constructor creates the list, so both Add overloads work
 * on a freshly built instance.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class MainGoalAchievementContainer : IJsonSerializableObject
    {
        public List<Int64> MainGoalAchievements
        {
            get;
            set;
        }

        public MainGoalAchievementContainer()
        {
            MainGoalAchievements = new List<Int64>();
        }

        public void Add(Int64 achievementServiceId)
        {
            MainGoalAchievements.Add(achievementServiceId);
        }

        /// <summary>
        /// The Int32 argument is implicitly widened to Int64, so an id of 42 is stored as 42L and
        /// negative ids keep their sign.
        /// </summary>
        public void Add(Int32 achievementServiceId)
        {
            MainGoalAchievements.Add(achievementServiceId);
        }

        public IDictionary<String, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<MainGoalAchievementContainer>(this)
                .List("MainGoalAchievements", c => c.MainGoalAchievements)
                .Build();
        }
    }
}
