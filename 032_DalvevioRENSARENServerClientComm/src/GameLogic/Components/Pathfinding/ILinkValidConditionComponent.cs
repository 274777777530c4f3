/*
 * Contract for a component that creates the link validity condition used by pathfinding for one
 * given entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public interface ILinkValidConditionComponent
    {
        ILinkValidCondition CreateCondition(Entity entity);
    }
}
