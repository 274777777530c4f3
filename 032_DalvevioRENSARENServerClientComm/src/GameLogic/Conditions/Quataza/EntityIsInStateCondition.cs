/*
 * Generic entity condition that compares the current state id of the target's state component of
 * type T with StateId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class EntityIsInStateCondition<T> : AnEntityCondition where T : StateComponent
    {
        public int StateId { get; set; } = -1;

        [UsedImplicitly]
        public EntityIsInStateCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            T stateComponent;
            // A target without a T component fails before CurrentState is read; StateId is -1 when
            // it is not configured.
            return context.Target.TryGetComponent(out stateComponent) && stateComponent.CurrentState.Id == StateId;
        }
    }
}
