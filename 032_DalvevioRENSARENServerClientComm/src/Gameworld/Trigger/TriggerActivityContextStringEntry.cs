/*
 * A string context entry keyed by Id and serialized by protobuf-net; Value starts as the empty
 * string rather than null.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [ProtoContract]
    public class TriggerActivityContextStringEntry : ITriggerActivityContextStringEntry
    {
        [ProtoMember(2)]
        public string Value { get; set; }

        public TriggerActivityContextStringEntry()
        {
            Value = string.Empty;
        }

        [ProtoMember(1)]
        public string Id { get; set; }
    }
}
