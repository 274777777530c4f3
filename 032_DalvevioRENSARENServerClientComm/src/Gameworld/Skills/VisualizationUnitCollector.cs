/*
 * Recorder whose result may be fetched exactly once.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class VisualizationUnitCollector : AVisualizationUnitRecorder
    {
        public VisualizationUnitCollector(IGameworldInstance gameworldInstance) : base(gameworldInstance)
        {
        }

        public VisualizationUnitCollector(Feedback.IVisualizationPublisher publisher) : base(publisher)
        {
        }

        /// <summary>
        /// A second call throws. The returned unit is the live Result, so items published after
        /// fetching but before Dispose still land in it.
        /// </summary>
        public VisualizationUnit FetchResult()
        {
            if (mResultFetched)
            {
                throw new InvalidOperationException("You cannot retrieve VisualizationUnits more than one time.");
            }
            mResultFetched = true;
            return Result;
        }

        private bool mResultFetched;
    }
}
