using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// One player level: the experience needed to leave it for the next level, and the reward
    /// given on reaching it.
    /// </summary>
    public class PlayerLevelData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        public int Level { get; set; }
        public int XpRequired { get; set; }
        public ProgressionRewardData ProgressionRewardData { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<PlayerLevelData>(this)
                .Property("Id")
                .Property("Level")
                .Property("XpRequired")
                .Property("ProgressionRewardData")
                .Build();
        }
    }
}
