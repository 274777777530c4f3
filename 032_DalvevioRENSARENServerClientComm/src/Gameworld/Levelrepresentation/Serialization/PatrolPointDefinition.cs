/*
 * Serializable patrol point: ids for itself, its route and the next point, plus position, view
 * direction, activity groups and execution settings.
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
    public class PatrolPointDefinition : IPatrolPointDefinition {
        [ProtoMember(1)]
        public string ID { get; set; }

        [ProtoMember(2)]
        public string PatrolRouteID { get; set; }

        [ProtoMember(3)]
        public SerializableIntVector2 Position { get; set; }

        [ProtoMember(4)]
        public SerializableIntVector2 ViewDirection { get; set; }

        [ProtoMember(5)]
        public string NextPatrolPointID { get; set; }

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

        [ProtoMember(11)]
        public GuardAndPatrolPointExecutionCountMode ExecutionCountMode { get; set; }

        /// <summary>
        /// This member and NextPatrolPointDefintion have no ProtoMember and FullSerializer ignores
        /// them. Only PatrolRouteID and NextPatrolPointID survive serialization, and after loading
        /// both references are null until assigned.
        /// </summary>
        [fsIgnore]
        public IPatrolRouteDefinition PatrolRouteDefinition { get; set; }

        [fsIgnore]
        public PatrolPointDefinition NextPatrolPointDefintion { get; set; }
    }
}
