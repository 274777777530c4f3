/*
 * Serializable team settings: whether AI controls the team, the team IDs it treats as allied,
 * hostile, neutral or ignored, a default commander name, and a map-authority flag. Read-only
 * sequence views expose the relationship arrays to interface consumers.
 */
using System.Collections.Generic;
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TeamDefinition : ITeamDefinition
    {
        [ProtoMember(1)] public int ID { get; set; }
        [ProtoMember(2)] public bool AIControlled { get; set; }
        /// <summary>
        /// Every relationship array starts empty, so a team with no listed relations enumerates
        /// nothing instead of failing on null.
        /// </summary>
        [ProtoMember(3)] public int[] AlliedTeams { get; set; } = new int[0];
        [ProtoMember(4)] public int[] HostileTeams { get; set; } = new int[0];
        [ProtoMember(5)] public int[] NeutralTeams { get; set; } = new int[0];
        [ProtoMember(6)] public int[] IgnoredTeams { get; set; } = new int[0];
        [ProtoMember(7)] public string DefaultNullCommanderName { get; set; } = "";
        [ProtoMember(8)] public bool IsMapAuthority { get; set; }

        /// <summary>
        /// Has no ProtoMember, so protobuf-net drops it; it lacks fsIgnore, so FullSerializer still
        /// handles it.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// These views return the same arrays and are marked fsIgnore, so FullSerializer doesn't
        /// write the data twice.
        /// </summary>
        [fsIgnore] public IEnumerable<int> Allies { get { return AlliedTeams; } }
        [fsIgnore] public IEnumerable<int> Enemies { get { return HostileTeams; } }
        [fsIgnore] public IEnumerable<int> Neutral { get { return NeutralTeams; } }
        [fsIgnore] public IEnumerable<int> Ignored { get { return IgnoredTeams; } }
    }
}
