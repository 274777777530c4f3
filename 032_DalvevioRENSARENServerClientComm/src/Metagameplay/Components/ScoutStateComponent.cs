/*
 * Specialises StateComponent so that Instantiate returns a ScoutStateComponent. States becomes a
 * new list and Transitions a new array holding the same elements, a null source stays null, and
 * InitialStateId is copied.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class ScoutStateComponent : StateComponent
    {
        public override object Instantiate()
        {
            return new ScoutStateComponent
            {
                States = States != null ? States.ToList() : null,
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
