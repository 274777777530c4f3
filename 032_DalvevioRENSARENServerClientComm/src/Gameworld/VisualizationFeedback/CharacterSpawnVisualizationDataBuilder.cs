/*
 * A fluent builder that collects an entity, a position, perception updates and a view direction,
 * and turns them into CharacterSpawnVisualizationData. Each With method stores its value and
 * returns the same builder, so calls can be chained in any order, and a repeated call overwrites
 * the earlier value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    [IgnoreForCoverage]
    public class CharacterSpawnVisualizationDataBuilder : ICharacterSpawnVisualizationEventBuilder
	{
		private Entity mEntity;

		private IntVector2D mPosition;

		private PerceptionResult mPerceptionUpdates;

		private IntVector2D mViewDirection;

		public ICharacterSpawnVisualizationEventBuilder WithAgent(Entity entity)
		{
			mEntity = entity;
			return this;
		}

		public ICharacterSpawnVisualizationEventBuilder WithPosition(IntVector2D position)
		{
			mPosition = position;
			return this;
		}

		public ICharacterSpawnVisualizationEventBuilder WithPerceptionUpdates(PerceptionResult perceptionUpdates)
		{
			mPerceptionUpdates = perceptionUpdates;
			return this;
		}

		public ICharacterSpawnVisualizationEventBuilder WithViewDirection(IntVector2D viewDirection)
		{
			mViewDirection = viewDirection;
			return this;
		}

		public CharacterSpawnVisualizationData Build()
		{
			// Only the agent is checked. Any other field that was never set is passed as its
			// default value. Build does not reset the builder, so it can be reused.
			if (mEntity == null)
				throw new InvalidOperationException("Agent must be set first.");

			return new CharacterSpawnVisualizationData(mEntity, mPerceptionUpdates, mPosition, mViewDirection);
		}
	}
}
