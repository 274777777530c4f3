/*
 * Serializable guard point: its id, grid position, view direction, tags, activity groups and
 * execution settings, plus the id of an area of interest.
 */
#region

using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class GuardPointDefinition : IGuardPointDefinition {
        [ProtoMember(1)]
        public string ID { get; set; }

        [ProtoMember(2)]
        public SerializableIntVector2 Position { get; set; }

        [ProtoMember(3)]
        public string AreaOfInterestID { get; set; }

        [ProtoMember(4)]
        public SerializableIntVector2 ViewDirection { get; set; }

        /// <summary>
        /// Both lists start empty, so a point with no tags or activities in its data can still be
        /// iterated.
        /// </summary>
        [ProtoMember(5)]
        public List<string> TagStrings { get; set; } = new List<string>();

        [ProtoMember(6)]
        public List<TriggerActivityGroupDefinition> Activities { get; set; } = new List<TriggerActivityGroupDefinition>();

        [ProtoMember(7)]
        public GuardAndPatrolPointActivityExecutionMode ExecutionMode { get; set; }

        [ProtoMember(8)]
        public int ExecutionCount { get; set; }

        [ProtoMember(9)]
        public float MaximumDistance { get; set; }

        [ProtoMember(10)]
        public float MaximumViewDirectionDeviation { get; set; }

        /// <summary>
        /// Object counterpart of AreaOfInterestID. It has no ProtoMember and FullSerializer ignores
        /// it, so a loaded definition holds null here until other code assigns it.
        /// </summary>
        [fsIgnore]
        public IAreaOfInterestDefinition AreaOfInterestDefinition { get; set; }
    }
}
