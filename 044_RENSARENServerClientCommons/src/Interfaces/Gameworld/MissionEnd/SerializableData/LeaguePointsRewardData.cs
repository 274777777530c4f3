/*
 * Reward payload with no data of its own: GetMemberMap returns an empty map, so the serializer
 * sees no members to write or read.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class LeaguePointsRewardData : IJsonSerializableObject
    {
        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>();
        }

        #endregion
    }
}
