/*
 * Source condition that holds when the context's entity for target selection has a component of
 * type T.
 */
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class EntityForTargetSelectionHasComponentSourceCondition<T>  : ASourceCondition  where T : class, IComponent
    {
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            return activityParameters.EntityForTargetSelection.HasComponent<T>();
        }
    }
}
