/*
 * Generic state check that passes when the target has a state component of type T whose current
 * state id equals StateId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Checks, if target is in state.
    /// </summary>
    public class TargetIsInStateEntityCondition<T> : AnEntityCondition where T : StateComponent
    {
        /// <summary>
        /// The default of -1 matches only a current state whose id is -1.
        /// </summary>
        public int StateId { get; set; } = -1;

        [UsedImplicitly]
        public TargetIsInStateEntityCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return 
                context.Target.TryGetComponent(out T component)
                && component.CurrentState.Id == StateId;
        }
    }
}
