/*
 * Serializable reward record holding an Elo point modifier and a match score. Its member map pairs
 * each key with a member bound to this object's property of the same name.
 */
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class EloPointRewardData : IJsonSerializableObject
    {
        public int EloPointModifier { get; set; }
        public int MatchScoreValue { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>() {
                 {"EloPointModifier", new SerializableMember(this, "EloPointModifier")},
                 {"MatchScoreValue", new SerializableMember(this, "MatchScoreValue")},
             };
        }
    }
}
