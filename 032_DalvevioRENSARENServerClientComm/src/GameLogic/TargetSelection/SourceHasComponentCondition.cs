/*
 * Source condition that holds when the activity's source entity has a component of type T.
 */
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class SourceHasComponentCondition<T>  : ASourceCondition  where T : class, IComponent
    {
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            return activityParameters.Source.HasComponent<T>();
        }
    }
}
