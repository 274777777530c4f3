/*
 * State definition whose enter and exit trigger-script activities are referenced by ActivityRef
 * arrays, serialized as fields 10 and 11 of this subtype.
 */
using ProtoBuf;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    [ProtoContract]
    public class TriggerScriptStateDefinition : StateDefinition
    {
        [ProtoMember(10)]
        public ActivityRef[] OnEnterTriggerScriptActivities { get; set; }

        [ProtoMember(11)]
        public ActivityRef[] OnExitTriggerScriptActivities { get; set; }
    }
}
