/*
 * Serializable patrol route: id, a list of point ids, point definitions, tags and an
 * area-of-interest id.
 */
#region

using System.Collections.Generic;
using FullSerializer;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class PatrolRouteDefinition : IPatrolRouteDefinition {
        [ProtoMember(1)]
        public string ID { get; set; }

        /// <summary>
        /// Has no initializer, so unlike the other lists it stays null when the data holds no point
        /// ids.
        /// </summary>
        [ProtoMember(2)]
        public List<string> PatrolPointIDs { get; set; }

        [ProtoMember(3)]
        public List<PatrolPointDefinition> PatrolPointDefinitions { get; set; } = new List<PatrolPointDefinition>();

        [ProtoMember(4)]
        public string AreaOfInterestID { get; set; }

        [ProtoMember(5)]
        public List<string> TagStrings { get; set; } = new List<string>();

        /// <summary>
        /// Neither serializer writes this member, so it is null after loading until it is set to
        /// match AreaOfInterestID.
        /// </summary>
        [fsIgnore]
        public IAreaOfInterestDefinition AreaOfInterestDefinition { get; set; }
    }
}
