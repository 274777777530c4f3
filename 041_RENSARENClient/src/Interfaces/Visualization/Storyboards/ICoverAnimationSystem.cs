/*
 * Builds visualization items for cover animations of an entity.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    public interface ICoverAnimationSystem
    {
        /// <summary>
        /// Taking cover uses the agent's cell and a point of interest.
        /// </summary>
        IEnumerable<IVisualizationItem> CreateTakingCoverAnimations(
            IVisualEntity visualEntity,
            IntVector2D agentPosition,
            IntVector2D pointOfInterest);

        /// <summary>
        /// Leaving cover uses the evaluated path positions the entity moves along.
        /// </summary>
        IEnumerable<IVisualizationItem> CreateLeaveCoverAnimations(
            IVisualEntity visualEntity,
            IEnumerable<EvaluatedPathPosition> evaluatedPath);
    }
}
