/*
 * Turns an aether-received feedback into a visual queue. For VisualAgent targets it plays the
 * entity's aether timeline with the received amount, fires RageGainNormal and waits for it. For
 * any target it then sets the expected aether to the reported current value. Next it fires
 * tutorial triggers chosen by target type and aether context, and it ends with a 0.3 second pause.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    internal class RageReceivedEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher mUpdateDispatcher;
        private readonly ITutorialSystem mTutorialSystem;
        private readonly IScene mScene;
        private readonly TimelineFactory mTimelineFactory;
        
        public RageReceivedEffectFeedbackToVisualizationItemConverter(RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher, ITutorialSystem tutorialSystem, IScene scene,
                                                                       TimelineFactory timelineFactory)
        {
            mTutorialSystem = tutorialSystem;
            mScene = scene;
            mTimelineFactory = timelineFactory;
            mUpdateDispatcher = updateDispatcher;
        }
        
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get
            {
                yield return typeof (ReceivedAetherEffectFeedback);
            }
        }

        /// <summary>
        /// A single feedback can fire more than one tutorial trigger, such as the agent trigger
        /// together with the turn-start trigger.
        /// </summary>
        public RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing.IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            var targetEntity = parameters.TargetEntity;
            // A direct cast, so feedback of any type other than ReceivedAetherEffectFeedback
            // throws an InvalidCastException.
            var feedback = (ReceivedAetherEffectFeedback) effectFeedback;

            // Only the third value of the status change carries the received aether; the other
            // three are zero.
            var aetherParameters = new VisualActivityParameterBuilder(mScene).WithSource(targetEntity)
                .WithStatuesValueChanges(0, 0, feedback.AetherReceived, 0)
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(new [] { targetEntity.ID }, targetEntity.ID, targetEntity.ID))
                .WithTarget(targetEntity);

            var timeline = new TimelineScope(targetEntity, mTimelineFactory, 7);

            // C# evaluates arguments before each ThenIf runs, so Build and CreateAndStartTimeline
            // are called even for non-agent targets; only adding the items to the queue depends on
            // the condition. The conditions are also checked while the queue is built, not when it
            // plays. The skill trigger needs all three checks to pass: skill context, player
            // control and a non-core target.
            var queue = new VisualizationQueue()
                .ThenIf(targetEntity is VisualAgent, timeline.CreateAndStartTimeline(aetherParameters.Build(), targetEntity.VisualizationData.AetherTimeline))
                .ThenIf(targetEntity is VisualAgent, timeline.FireEvent("RageGainNormal"))
                .ThenIf(targetEntity is VisualAgent, timeline.WaitToPlay(mUpdateDispatcher))
                .ThenDo(() => targetEntity.UpdateExpectedAether(feedback.CurrentAether))
                .ThenDoIf(targetEntity is VisualCore, () => mTutorialSystem.Trigger("gain_ship_aether"))
                .ThenDoIf(targetEntity is VisualAgent, () => mTutorialSystem.Trigger("gain_champion_aether"))
                .ThenDoIf(feedback.Context == AetherContext.TurnStart, () => mTutorialSystem.Trigger("gain_champion_turn_aether"))
                .ThenDoIf(feedback.Context == AetherContext.ExecuteSkill && mScene.IsEntityControlledByPlayer(targetEntity) && !mScene.IsEntityACore(targetEntity), () => mTutorialSystem.Trigger("gain_champion_skill_aether"))
                .Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(0.3f)));

            // The queue is returned unstarted; the expected aether changes only when it plays.
            return queue;
        }
    }
}
