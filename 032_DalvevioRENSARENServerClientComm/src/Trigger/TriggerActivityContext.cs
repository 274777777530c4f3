/*
 * Protobuf-serializable activity context that passes its number and string maps straight to
 * ATriggerActivityContext. The parameterless constructor passes null for both maps for the
 * serializer's use. Code building contexts by hand, such as the tick trigger build step, uses the
 * other constructor.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    [ProtoContract]
    public class TriggerActivityContext : ATriggerActivityContext
    {
        // ReSharper disable once UnusedMember.Global
        public TriggerActivityContext()
            : base(null, null)
        {
        }

        public TriggerActivityContext(Dictionary<string, float> numberContext, Dictionary<string, string> stringContext)
            : base(numberContext, stringContext)
        {
        }
    }
}
