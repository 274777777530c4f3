using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The visible state of an agent (calm, panicking...), as the current state of its visual
    /// states.
    /// </summary>
    public class VisualStateComponent : StateComponent
    {
        public VisualStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // States is shared by reference while Transitions gets a new array holding the same
            // transition objects.
            return new VisualStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
