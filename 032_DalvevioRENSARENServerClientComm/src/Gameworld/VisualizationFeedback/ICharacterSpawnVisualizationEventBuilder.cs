/*
 * Builds character spawn visualization data step by step through fluent With calls.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public interface ICharacterSpawnVisualizationEventBuilder
	{
		/// <summary>
		/// Each With call returns the builder, so calls chain and Build ends the chain, producing
		/// CharacterSpawnVisualizationData from whatever was set.
		/// </summary>
		ICharacterSpawnVisualizationEventBuilder WithAgent(Entity entity);
		/// <summary>
		/// Takes perception updates as a PerceptionResult, such as the one IDetectionSystem
		/// returns.
		/// </summary>
		ICharacterSpawnVisualizationEventBuilder WithPerceptionUpdates(PerceptionResult perceptionUpdates);
		ICharacterSpawnVisualizationEventBuilder WithViewDirection(IntVector2D viewDirection);
		ICharacterSpawnVisualizationEventBuilder WithPosition(IntVector2D position);
		CharacterSpawnVisualizationData Build();
	}
}
