using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Sets the state of type T on the entity; entities without that component are skipped.
    /// </summary>
    public class ChangeNodeStateCalculation<T> : ASharedEntityCalculation where T : StateComponent
    {
        public int NewStateId { get; set; }

        [UsedImplicitly]
        public ChangeNodeStateCalculation()
        {
        }

        #region Overrides of ASharedEntityCalculation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // A negative NewStateId means the state comes from the trigger context. Writing it
            // back into the property means later calls reuse this first value instead of reading
            // the context again.
            if (NewStateId < 0)
            {
                var context = calculationParameters.SourceWorkspace.TriggerActivityContext;
                NewStateId = context.GetNumberAsInt(TriggerActivity.ContextEntries.StateId);
            }

            if (entity.TryGetComponent(out T stateComponent))
            {
                return new ChangeNodeStateCalculationResult(entity, stateComponent, NewStateId);
            }

            return null;
        }

        #endregion
    }
}
