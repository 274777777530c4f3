/*
 * Evaluates an entity's path and reports through an out flag whether the path was interrupted. It
 * can also move an entity straight to a grid position, optionally with visuals, and it takes part
 * in the event system.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public interface IPathEvaluator:IEventSystemInterest
    {
        EvaluatedPath EvaluatePath(Entity entity, IPathResult path, out bool pathWasInterrupted);
        void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true);
    }
}
