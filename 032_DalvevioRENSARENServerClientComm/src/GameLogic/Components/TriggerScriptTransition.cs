using ProtoBuf;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Subtype 111 of StateComponent.Transition: a transition that runs trigger script activities
    /// when it is taken. Fields start at 10 and must stay stable on the wire.
    /// </summary>
    [ProtoContract]
    public class TriggerScriptTransition : StateComponent.Transition
    {
        [ProtoMember(10)]
        public ActivityRef[] OnTransitionTriggerScriptActivities { get; set; }
    }
}
