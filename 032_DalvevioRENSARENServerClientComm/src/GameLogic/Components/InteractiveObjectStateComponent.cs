/*
 * A state component whose copies share the same States list and Transitions array with the
 * original; only CurrentState, left null, and the fresh RuntimeComponents list differ.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class InteractiveObjectStateComponent : StateComponent
    {
        [UsedImplicitly]
        public InteractiveObjectStateComponent ()
        {
        }



        public override object Instantiate ()
        {
            return new InteractiveObjectStateComponent
            {
                States = States,
                Transitions = Transitions,
                InitialStateId = InitialStateId
            };
        }
    }
}
