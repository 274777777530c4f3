/*
 * Claims AoEEffectFeedback and turns it into no visualization at all, returning null without
 * reading the parameters or the feedback.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class IgnoreItemConverter : IEffectFeedbackConverter
    {
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get { yield return typeof (AoEEffectFeedback); }
        }

        public RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing.IVisualizationItem ProcessVisualizationItem(
            FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            // Every AoE feedback gets null as its result, not an empty VisualizationQueue.
            return null;
        }
    }
}
