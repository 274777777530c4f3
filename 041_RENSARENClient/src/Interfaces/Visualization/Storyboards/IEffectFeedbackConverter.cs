/*
 * Converts effect feedback into a visualization item. CompatibleFeedbackTypes lists the feedback
 * types that the converter accepts.
 */
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    public interface IEffectFeedbackConverter
    {
        IEnumerable<Type> CompatibleFeedbackTypes { get; }
        IVisualizationItem ProcessVisualizationItem(
            FeedbackConverterParameters parameters,
            AnEffectFeedback effectFeedback);
    }
}
