using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The exhaustion of an agent, as the current state of its stamina states.
    /// </summary>
    public class StaminaStateComponent : StateComponent
    {
        public StaminaStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // States is shared by reference while Transitions gets a new array holding the same
            // transition objects.
            return new StaminaStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
