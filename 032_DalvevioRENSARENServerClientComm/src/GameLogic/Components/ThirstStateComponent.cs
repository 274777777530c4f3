/*
 * A ranged state component whose copies share the States list and get a new Transitions array with
 * the same transitions. Copies keep the initial state id and ListenToStatusValueId, but not
 * CurrentState.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class ThirstStateComponent : ARangedStateComponent
    {
        [UsedImplicitly]
        public ThirstStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            return new ThirstStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId,
                ListenToStatusValueId = ListenToStatusValueId
            };
        }
    }
}
