/*
 * A float context entry keyed by Id; its interface views expose Value as a float or as a truncated
 * int, so 3.7 reads as 3, and fsIgnore keeps those computed views out of FullSerializer output.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [ProtoContract]
    public class TriggerActivityContextFloatEntry : ITriggerActivityContextNumberEntry
    {
        [ProtoMember(2)]
        public float Value { get; set; }

        [ProtoMember(1)]
        public string Id { get; set; }

        [fsIgnore] int ITriggerActivityContextNumberEntry.IntValue { get { return (int)Value; } }
        [fsIgnore] float ITriggerActivityContextNumberEntry.FloatValue { get { return Value; } }
    }
}
