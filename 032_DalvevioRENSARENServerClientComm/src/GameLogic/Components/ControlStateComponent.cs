/*
 * State component variant whose Instantiate gives the clone new States and Transitions collections
 * holding the same elements; a null collection stays null.
 */
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class ControlStateComponent : StateComponent
    {
        public override object Instantiate()
        {
            return new ControlStateComponent()
            {
                States = States != null ? States.ToList() : null,
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
