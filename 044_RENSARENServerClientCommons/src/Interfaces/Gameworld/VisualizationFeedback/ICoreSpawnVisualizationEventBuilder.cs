/*
 * Fluent builder for a core spawn event, where each With call returns the builder and the chain
 * ends in Build. Unlike the character builder, it takes no character data, skin data or turn-slot
 * information.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface ICoreSpawnVisualizationEventBuilder
    {
        ICoreSpawnVisualizationEventBuilder WithAgent(Agent agent);
        ICoreSpawnVisualizationEventBuilder WithPlayer(IPlayer player);
        ICoreSpawnVisualizationEventBuilder WithWorldPosition(Vector2D worldPosition);
        ICoreSpawnVisualizationEventBuilder WithViewDirection(Vector2D viewDirection);
        ICoreSpawnVisualizationEventBuilder WithEffectFeedback(IEffectFeedback effectFeedback);
        CoreSpawnVisualizationEvent Build();
    }
}
