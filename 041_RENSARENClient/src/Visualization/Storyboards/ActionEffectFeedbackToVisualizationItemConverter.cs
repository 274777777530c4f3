/*
 * Turns an action effect feedback into a visualization queue with one item that updates the target
 * entity's action scope.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization.Storyboards
{
    class ActionEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            // Only ActionEffectFeedback is declared, matching the unconditional cast below.
            get { yield return typeof(ActionEffectFeedback); }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            var visualizationQueue = new VisualizationQueue();

            // Any other feedback type makes this cast throw InvalidCastException.
            var castedMovementEffect = (ActionEffectFeedback)effectFeedback;

            // The scope is rebuilt from the feedback's remaining standard actions, remaining
            // movement actions and movement range, in that order. It is applied to
            // parameters.TargetEntity rather than to an entity named in the feedback.
            visualizationQueue.Then(new UpdateActionScopeVisualizationItem(parameters.TargetEntity, new ActionScope(
                castedMovementEffect.RemainingStandardActions,
                castedMovementEffect.RemainingMovementActions,
                castedMovementEffect.MovementRange)));

            return visualizationQueue;
        }
    }
}
