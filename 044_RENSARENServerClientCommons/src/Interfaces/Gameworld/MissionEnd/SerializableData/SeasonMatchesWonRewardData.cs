/*
 * Reward payload carrying one integer match score value, which it exposes to the JsonFx-based
 * serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class SeasonMatchesWonRewardData : IJsonSerializableObject
    {
        public int MatchScoreValue { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Both strings repeat the property name as literals, so a rename must change them too;
            // the map is rebuilt on every call.
            return new Dictionary<string, SerializableMember> {
                {"MatchScoreValue", new SerializableMember(this, "MatchScoreValue")}
            };
        }

        #endregion
    }
}
