/*
 * Data for showing a character spawning: its entity, the perception updates, its grid position and
 * its view direction. All of these are fixed at construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents
{
    [IgnoreForCoverage]
    public class CharacterSpawnVisualizationData
    {
        public Entity Entity { get; }
        public PerceptionResult PerceptionUpdates { get; }
        public IntVector2D Position { get; }
        public IntVector2D ViewDirection { get; }
        /// <summary>
        /// The only settable property; it stays null until something assigns a queue of extra
        /// visualization events.
        /// </summary>
        public IVisualizationQueue AdditionalVisualizationEvents { get; set; }

        public CharacterSpawnVisualizationData(Entity entity, PerceptionResult perceptionUpdates, IntVector2D position, IntVector2D viewDirection)
        {
            Entity = entity;
            PerceptionUpdates = perceptionUpdates;
            Position = position;
            ViewDirection = viewDirection;
        }
    }
}
