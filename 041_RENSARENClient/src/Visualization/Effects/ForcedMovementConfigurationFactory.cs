/*
 * Turns an effect's feedback into one forced-movement configuration per involved agent, for the
 * visualization to replay. CreateForceMovementConfigurations first seeds a configuration for every
 * agent ID the feedback reports. It then walks each time key and each agent's step within it,
 * adding that agent's target positions mapped to world coordinates and OR-ing fall-down and squash
 * flags into its configuration. The grid mapper is the only state held, and each call builds its
 * own dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;

namespace RENSAREN.Client.Visualization.Effects
{
	public class ForcedMovementConfigurationFactory : IForcedMovementConfigurationFactory
	{
        private readonly IGridCoordinateMapper mGridCoordinateMapper;

        public ForcedMovementConfigurationFactory(IGridCoordinateMapper gridCoordinateMapper)
        {
            mGridCoordinateMapper = gridCoordinateMapper;
        }

        public IEnumerable<ForcedMovementConfiguration> CreateForceMovementConfigurations(IEffectFeedback effectFeedback)
        {
            var results = new Dictionary<int, ForcedMovementConfiguration>(new AotCompatibleComparer<int>());

            var agentIDs = effectFeedback.GetAllInvolvedAgentIDs();
            // Seeding every involved agent up front means agents with no moves or events still get
            // a configuration. A duplicate agent ID would make Dictionary.Add throw.
            agentIDs.Apply(id => results.Add(id, new ForcedMovementConfiguration(id)));

            var timeKeys = effectFeedback.GetAllTimeKeys();
            foreach (var timeKey in timeKeys)
            {
                foreach (var step in effectFeedback.GetTimedStepsForTimeKey(timeKey))
                {
                    // The step key is an agent ID. A key that GetAllInvolvedAgentIDs did not
                    // report makes the dictionary indexer throw KeyNotFoundException.
                    ProcessAgentMoveEffects(results[step.Key], step.Value, timeKey);
                    // Runs once per time step and accumulates the flags, so the stored values
                    // reflect every time step processed for that agent.
                    ProcessAgentEvents(results[step.Key], step.Value);
                }
            }

            return results.Values;
        }

        private void ProcessAgentMoveEffects(ForcedMovementConfiguration result, IEnumerable<AnEffectFeedback> timeStep, int timeKey)
        {
            var agentMoveEffects = timeStep.Where(val => val is AgentMoveEffectFeedback).Cast<AgentMoveEffectFeedback>();
            agentMoveEffects.Apply(effect => result.Movements.Add(timeKey,
                new TimelineEntityMovement(mGridCoordinateMapper.MapToWorldCoordinates(effect.TargetPosition), effect.VisualizationHint)));
        }

		private void ProcessAgentEvents(ForcedMovementConfiguration result, IEnumerable<AnEffectFeedback> timeStep)
		{
			// Materialized once so the two Any checks below don't enumerate the step twice.
			var feedbacks = timeStep.ToList();

			result.IncludesFallDown |= feedbacks.Any(val => val is FallDownEffectFeedback);
			// Collisions count as squash too, so either feedback type sets the same flag.
			result.IncludesSquash |= feedbacks.Any(val => val is SquashEffectFeedback || val is CollisionEffectFeedback);
		}
	}
}
