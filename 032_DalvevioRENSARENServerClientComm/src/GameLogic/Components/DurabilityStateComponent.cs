using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The wear of an item or armor, as the current state of its durability states; a jammed
    /// weapon is in the jammed state.
    /// </summary>
    public class DurabilityStateComponent : StateComponent
    {
        public DurabilityStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // States is shared by reference while Transitions gets a new array holding the same
            // transition objects.
            return new DurabilityStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
