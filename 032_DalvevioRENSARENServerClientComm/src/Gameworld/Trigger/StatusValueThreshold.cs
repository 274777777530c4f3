/*
 * Protobuf-net contract pairing a status value Id with a Value and the Comparison to apply.
 */
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [ProtoContract]
    public class StatusValueThreshold
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }

        [ProtoMember(3)]
        public StatusValueThresholdComparison Comparison { get; set; }

        public StatusValueThreshold()
        {
        }
    }
}
