using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <inheritdoc cref="ASharedEntityCalculation" />
    /// <summary>
    /// Changes specified entity's state to a state specified by id
    /// </summary>
    public class ChangeStateCalculation<T> : ASharedEntityCalculation where T : StateComponent
    {
        /// <summary>
        /// Specifies id of the state that will comes to action
        /// </summary>
        public int NewStateId { get; set; } = -1;

        [UsedImplicitly]
        public ChangeStateCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // A negative id, -1 by default, means the state id is read from the trigger activity
            // context on each call.
            int newStateId = NewStateId;
            if (newStateId < 0)
            {
                newStateId =
                    calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries
                        .StateId);
            }

            T component;
            if (entity.TryGetComponent(out component))
            {
                return new ChangeStateCalculationResult(entity, component, newStateId);
            }

            // A null result is returned for entities that lack a component of type T.
            return null;
        }
    }
}
