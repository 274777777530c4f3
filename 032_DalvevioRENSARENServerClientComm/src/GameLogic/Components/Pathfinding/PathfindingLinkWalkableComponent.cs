/*
 * Component that supplies IsLinkWalkableCondition as a link-valid condition for pathfinding.
 * CreateCondition ignores the entity and returns a new condition on each call. Instantiate has
 * nothing to copy because the component holds no state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class PathfindingLinkWalkableComponent : ILinkValidConditionComponent, IInstantiableComponent
    {
        public object Instantiate()
        {
            return new PathfindingLinkWalkableComponent();
        }


        public ILinkValidCondition CreateCondition(Entity entity)
        {
            return new IsLinkWalkableCondition();
        }
    }
}
