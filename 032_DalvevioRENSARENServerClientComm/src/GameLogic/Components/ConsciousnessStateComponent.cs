/*
 * Tracks a consciousness state machine. Instantiate copies it for new owners. IsUnsconscious
 * reports whether the current state's id equals GameLogicIDs.States.Unconscious, and it needs
 * CurrentState to be set.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class ConsciousnessStateComponent : StateComponent
    {
        public ConsciousnessStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // The copy shares the same States list but gets its own Transitions array holding the
            // same transitions; CurrentState is left unset.
            return new ConsciousnessStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId
            };
        }

        public bool IsUnsconscious ()
        {
            return CurrentState.Id == GameLogicIDs.States.Unconscious;
        }
    }
}
