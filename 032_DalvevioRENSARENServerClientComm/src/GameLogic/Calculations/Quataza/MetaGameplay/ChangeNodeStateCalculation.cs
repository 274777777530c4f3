/*
 * For an entity that carries a state component of type T, produces a
 * ChangeNodeStateCalculationResult holding the resolved new state id. Entities without T yield
 * null.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ChangeNodeStateCalculation<T> : ASharedEntityCalculation where T : StateComponent
    {
        /// <summary>
        /// A value of zero or more is used as is. A negative value, for example -1, takes the id
        /// from the StateId entry of the trigger context.
        /// </summary>
        public int NewStateId { get; set; }

        [UsedImplicitly]
        public ChangeNodeStateCalculation()
        {
        }

        #region Overrides of ASharedEntityCalculation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // A negative NewStateId means the state comes from the trigger context. It is
            // kept in a local so that every call reads the current context
            // again.
            var stateId = NewStateId;
            if (stateId < 0)
            {
                var context = calculationParameters.SourceWorkspace.TriggerActivityContext;
                stateId = context.GetNumberAsInt(TriggerActivity.ContextEntries.StateId);
            }

            // The component lookup is done by T, so one class serves every kind of node state.
            if (entity.TryGetComponent(out T stateComponent))
            {
                // The result keeps both the entity and its component, so the later state change
                // needs no second lookup.
                return new ChangeNodeStateCalculationResult(entity, stateComponent, stateId);
            }

            return null;
        }

        #endregion
    }
}
