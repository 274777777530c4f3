/*
 * Immutable data for showing an entity moving along an evaluated path. UpdateCrouched tells
 * whether the crouch state should be updated as part of that movement.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents
{
    public class AgentMovementVisualizationEvent
    {
        /// <summary>
        /// Set only by the constructor, like the entity and the path.
        /// </summary>
        public bool UpdateCrouched { get; private set; }

        public Entity Entity { get; private set; }
        public EvaluatedPath EvaluatedPath { get; private set; }

        public AgentMovementVisualizationEvent(Entity entity, EvaluatedPath evaluatedPath, bool updateCrouched)
        {
            UpdateCrouched = updateCrouched;
            Entity = entity;
            EvaluatedPath = evaluatedPath;
        }
    }
}
