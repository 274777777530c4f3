using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// How alarmed an agent is. The states are ordered from least to most aware, so
    /// HasMinimumState tells whether the agent is at least at a given awareness.
    /// </summary>
    public class AwarenessStateComponent : StateComponent
    {
        public AwarenessStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // States is shared by reference while Transitions gets a new array holding the same
            // transition objects.
            return new AwarenessStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
