/*
 * Builds the visualization data for a newly spawned character. A fluent builder assembles it from
 * three parts: the spawned entity, that entity's grid position as read at call time, and the view
 * direction passed in.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    [IgnoreForCoverage]
    public class CharacterSpawnVisualizationDataFactory : ICharacterSpawnVisualizationEventFactory
    {
        public CharacterSpawnVisualizationData CreateData(IGameworldInstance gameworld, Entity spawnedEntity, IntVector2D viewDirection)
        {
            // The position comes from GetAgentGridPosition at the moment of the call, so the data
            // shows where the agent stands when this runs.
            return new CharacterSpawnVisualizationDataBuilder()
                .WithAgent(spawnedEntity)
                .WithPosition(spawnedEntity.GetAgentGridPosition())
                .WithViewDirection(viewDirection)
                .Build();
        }
    }
}
