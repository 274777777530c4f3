/*
 * Serializable movement trigger: id, start and reactivation flags, position and orientation, team
 * constraints, enter, leave and stay activities, activation conditions and the cells of its area.
 * TriggerArea is the stored form. DeserializedTriggerArea turns it into a set of IntVector2D on
 * first read and keeps that set afterwards. The constructor supplies neutral starting values,
 * which loaded data then overwrites.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using UnityEngine;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class MovementTriggerDefinition : IMovementTriggerDefinition {
        public MovementTriggerDefinition() {
            Id                  = string.Empty;
            SuspendedOnStart    = false;
            OneShotTrigger      = false;
            Position            = (SerializableIntVector2) new IntVector2D(0, 0);
            Orientation         = new SerializableVector3(0, 0, 0);
            SuspendOnReactivate = false;
        }

        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(3)]
        public bool SuspendedOnStart    { get; set; }

        [ProtoMember(4)]
        public bool OneShotTrigger      { get; set; }

        [ProtoMember(5)]
        public bool SuspendOnReactivate { get; set; }

        [ProtoMember(6)]
        public SerializableIntVector2 Position { get; set; }
        
        [ProtoMember(7)]
        public bool TeamConstraint { get; set; }

        [ProtoMember(8)]
        public bool AllTeamMemberConstraint { get; set; }

        [ProtoMember(10)]
        public int[] Team { get; set; } = new int[0];

        [ProtoMember(11)]
        public bool FireOnEachTile { get; set; }

        [ProtoMember(12)]
        public ActivityRef[] OnEnterActivities { get; set; } = new ActivityRef[0];

        [ProtoMember(13)]
        public ActivityRef[] OnLeaveActivities { get; set; } = new ActivityRef[0];

        [ProtoMember(14)]
        public ActivityRef[] OnStayActivities { get; set; } = new ActivityRef[0];

        [ProtoMember(15)]
        public SerializableIntVector2[] TriggerArea { get; set; } = new SerializableIntVector2[0];

        [ProtoMember(16)]
        public string GameObject { get; set; }

        [ProtoMember(17)]
        public StatusValueTriggerCondition[] ActivationConditions { get; set; } = new StatusValueTriggerCondition[0];

        [ProtoMember(18)]
        public SerializableVector3 Orientation { get; set; }

        /// <summary>
        /// Cache without a ProtoMember, so it is never written and lasts only as long as this
        /// object.
        /// </summary>
        private HashSet<global::RENSAREN.Core.Compatibility.Math.IntVector2D> mDeserializedTriggerArea;

        public IEnumerable<global::RENSAREN.Core.Compatibility.Math.IntVector2D> DeserializedTriggerArea {
            get {
                if(mDeserializedTriggerArea == null) {
                    // Built once from TriggerArea; duplicate positions collapse in the set, and
                    // changes to TriggerArea after the first read are not seen here.
                    mDeserializedTriggerArea = new HashSet<IntVector2D>(TriggerArea.Select(i => (IntVector2D) i));
                }
                
                return mDeserializedTriggerArea;
            }
            set {
                // Replaces only the cache; TriggerArea, the serialized member, keeps its old
                // contents. A null value makes the HashSet constructor throw.
                mDeserializedTriggerArea = new HashSet<IntVector2D>(value);
            }
        }
    }
}
