/*
 * Serializable definition of a trigger driven by ticks, with an activity ID, a Delta count,
 * placement and the usual suspend and one-shot flags. The constructor fills in every default so
 * that a member missing from the data keeps a known value.
 */
using System;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TickTriggerDefinition : ITriggerDefinition
    {
        /// <summary>
        /// OneShotTrigger defaults to false here, unlike the other trigger definitions, which
        /// default it to true.
        /// </summary>
        public TickTriggerDefinition()
        {
            Id = string.Empty;
            SuspendedOnStart = false;
            OneShotTrigger = false;
            SuspendOnReactivate = false;
            Position = IntVector2D.Zero;
            Orientation = new SerializableVector3(0.0f, 0.0f, 0.0f);
            Delta = 0;
        }

        [ProtoMember(1)] public string Id { get; set; }
        [ProtoMember(2)] public bool SuspendedOnStart { get; set; }
        /// <summary>
        /// Marked IsRequired, so the value is always written and both true and false survive a
        /// round trip.
        /// </summary>
        [ProtoMember(3, IsRequired = true)] public bool OneShotTrigger { get; set; }
        [ProtoMember(4)] public bool SuspendOnReactivate { get; set; }
        [ProtoMember(5)] public SerializableIntVector2 Position { get; set; }
        [ProtoMember(6)] public int ActivityId { get; set; }
        [ProtoMember(7)] public int Delta { get; set; }
        /// <summary>
        /// Still carries tag 8, so data that has this field deserializes into it instead of being
        /// skipped.
        /// </summary>
        [Obsolete]
        [ProtoMember(8)] public bool IsEnabled { get; set; }
        [ProtoMember(9)] public SerializableVector3 Orientation { get; set; }
    }
}
