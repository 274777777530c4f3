/*
 * Turns a ConsumeAetherEffectFeedback into a short queue that first passes the feedback's
 * CurrentRage value to the target entity through UpdateExpectedAether, then waits 0.3 seconds on a
 * DelayTask driven by the injected update dispatcher. CompatibleFeedbackTypes lists that single
 * type, which matches the direct cast in ProcessVisualizationItem.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
 
namespace RENSAREN.Client.Visualization.Storyboards
{
    internal class ConsumeRageEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        /// <summary>
        /// Supplied once at construction and given to the delay item of every queue this converter
        /// builds.
        /// </summary>
        private readonly IUpdateDispatcher mUpdateDispatcher;
 
        public ConsumeRageEffectFeedbackToVisualizationItemConverter(IUpdateDispatcher updateDispatcher)
        {
            mUpdateDispatcher = updateDispatcher;
        }
 
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get
            {
                yield return typeof (ConsumeAetherEffectFeedback);
            }
        }
 
        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters,
                                                           AnEffectFeedback effectFeedback)
        {
            var visualizationQueue = new VisualizationQueue();
            // This is a direct cast, so any other feedback type throws InvalidCastException here.
            var consumeRageEffectFeedback = ((ConsumeAetherEffectFeedback)effectFeedback);
            // The update is wrapped in a lambda, so it runs when the queue reaches this step, not
            // when ProcessVisualizationItem is called.
            visualizationQueue.ThenDo(()=>parameters.TargetEntity.UpdateExpectedAether(consumeRageEffectFeedback.CurrentRage));
            // After the update, the queue waits a fixed 0.3 seconds before it counts as finished.
            visualizationQueue.Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(0.3f)));
            return visualizationQueue;
        }
    }
}
