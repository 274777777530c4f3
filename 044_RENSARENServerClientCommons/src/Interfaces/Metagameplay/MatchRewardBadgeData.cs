using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// A badge a player can earn in a match. Each group has one badge for success and one for
    /// failure; Sc is the soft currency the badge is worth.
    /// </summary>
    public class MatchRewardBadgeData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        public string Group { get; set; }
        public bool GroupSuccessful { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public int Sc { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<MatchRewardBadgeData>(this)
                .Property("Id")
                .Property("Group")
                .Property("GroupSuccessful")
                .Property("Title")
                .Property("Icon")
                .Property("Sc")
                .Build();
        }
    }
}
