/*
 * State machine component for difficulty-level state changes, with no fields of its own.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// This component is necessary to create state changes on the Status "difficultyLevel".
    /// </summary>
    public class DifficultyStateComponent : StateComponent
    {
        [UsedImplicitly]
        public DifficultyStateComponent()
        {
        }

        public override object Instantiate()
        {
            // The copy shares the States reference with the template, while Transitions becomes a
            // new array. InitialStateId is copied as a value.
            return new DifficultyStateComponent
            {
                States = States ?? null,
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
