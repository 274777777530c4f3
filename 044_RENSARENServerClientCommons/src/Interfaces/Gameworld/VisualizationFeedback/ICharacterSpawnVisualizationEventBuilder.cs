/*
 * Fluent builder for a character spawn visualization event. Each With method returns the builder
 * so calls chain, and Build yields the CharacterSpawnVisualizationEvent. The builder carries the
 * agent, the owning player, the world position and view direction, character and skin data, effect
 * feedback, and turn placement.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface ICharacterSpawnVisualizationEventBuilder
    {
        ICharacterSpawnVisualizationEventBuilder WithAgent(Agent agent);
        ICharacterSpawnVisualizationEventBuilder WithPlayer(IPlayer player);
        ICharacterSpawnVisualizationEventBuilder WithViewDirection(Vector2D viewDirection);
        ICharacterSpawnVisualizationEventBuilder WithCharacterData(ICharacterData characterData);
        ICharacterSpawnVisualizationEventBuilder WithEffectFeedback(IEffectFeedback effectFeedback);
        CharacterSpawnVisualizationEvent Build();
        /// <summary>
        /// Positions and directions here are Vector2D, not the IntVector2D grid values that the
        /// spawn system takes.
        /// </summary>
        ICharacterSpawnVisualizationEventBuilder WithWorldPosition(Vector2D worldPosition);
        /// <summary>
        /// WithTurnSlotContext attaches a scripted turn context, while WithTurnSlot takes only a
        /// slot index.
        /// </summary>
        ICharacterSpawnVisualizationEventBuilder WithTurnSlotContext(ITurnSlotContext context);
        ICharacterSpawnVisualizationEventBuilder WithTurnSlot(int predefinedSlot);
        ICharacterSpawnVisualizationEventBuilder AsInitialSpawn();
        ICharacterSpawnVisualizationEventBuilder WithSkinData(ISkinData skinData);
    }
}
