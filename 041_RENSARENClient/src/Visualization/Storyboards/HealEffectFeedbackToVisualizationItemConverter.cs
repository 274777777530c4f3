/*
 * Turns a heal feedback into a short visual step: the target's expected health is set to the
 * health reported in the feedback, followed by a 0.3 second pause. HealEffectFeedback is the only
 * type it lists as compatible.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.Client.Visualization.Storyboards
{
    internal class HealEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;

        public HealEffectFeedbackToVisualizationItemConverter(IUpdateDispatcher updateDispatcher)
        {
            mUpdateDispatcher = updateDispatcher;
        }
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get
            {
                yield return typeof (HealEffectFeedback);
            }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            // A direct cast, so any feedback of a type other than HealEffectFeedback throws an
            // InvalidCastException here.
            var healEffectFeedback = (HealEffectFeedback) effectFeedback;

            // The health update is deferred inside the queue and happens only when the item is
            // played, not when it is built.
            var item = new VisualizationQueue()
                .ThenDo(() => parameters.TargetEntity.UpdateExpectedHealth(healEffectFeedback.CurrentHealth))
                .Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(0.3f)));

            return item;
        }
    }
}
