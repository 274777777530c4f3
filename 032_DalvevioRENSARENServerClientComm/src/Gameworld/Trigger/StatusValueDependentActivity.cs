/*
 * Holds a status value id, a Treshold, a comparison, an activity id and float and string context
 * entries, serialized with protobuf-net field numbers 1 to 6.
 */
using ProtoBuf;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [Serializable]
    [ProtoContract]
    public class StatusValueDependentActivity
    {
        [ProtoMember(1)]
        public int StatusValue { get; set; }

        [ProtoMember(2)]
        public int Treshold { get; set; }

        [ProtoMember(3)]
        public ulong ActivityId { get; set; }

        [ProtoMember(4)]
        public StatusValueThresholdComparison Comparison { get; set; }

        [ProtoMember(5)]
        public TriggerActivityContextFloatEntry[] Context { get; set; }

        [ProtoMember(6)]
        public TriggerActivityContextStringEntry[] StringContext { get; set; }

        /// <summary>
        /// Starts both context arrays empty, so a freshly constructed instance has non-null arrays
        /// until they are reassigned.
        /// </summary>
        public StatusValueDependentActivity()
        {
            Context = new TriggerActivityContextFloatEntry[0];
            StringContext = new TriggerActivityContextStringEntry[0];
        }
    }
}
