/*
 * Turns an activate-tile effect feedback into a visualization queue that plays the tile effect's
 * timeline for the agent that stepped onto the tile. The stepping agent, looked up in the scene,
 * serves as source, main target and both world positions. Every agent involved in the inner effect
 * feedback is added as a further target. The prefab comes from the presentation data whose Id
 * matches the status effect ID. The queue then starts the timeline, fires an event named after
 * that ID, waits for playback and may trigger a tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    class ActivateTileEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly IScene mScene;
        private readonly ITutorialSystem mTutorialSystem;
        private readonly TimelineFactory mTimelineFactory;
        private IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Searched by Id in ProcessVisualizationItem; an ID with no entry still produces a
        /// timeline step, with a null prefab path.
        /// </summary>
        private readonly IEnumerable<TileEffectPresentationData> mTileEffectPresentationData;
        private readonly IForcedMovementConfigurationFactory mForcedMovementConfigurationFactory;

        public ActivateTileEffectFeedbackToVisualizationItemConverter(IScene scene, ITutorialSystem tutorialSystem,
                                                                      TimelineFactory timelineFactory, IUpdateDispatcher updateDispatcher,
                                                                      IEnumerable<TileEffectPresentationData> tileEffectPresentationData,
                                                                      IForcedMovementConfigurationFactory forcedMovementConfigurationFactory)
        {
            mUpdateDispatcher = updateDispatcher;
            mTileEffectPresentationData = tileEffectPresentationData;
            mForcedMovementConfigurationFactory = forcedMovementConfigurationFactory;
            mScene = scene;
            mTutorialSystem = tutorialSystem;
            mTimelineFactory = timelineFactory;
        }

        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get { yield return typeof(ActivateTileEffectFeedback); }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            // The cast assumes the feedback is an ActivateTileEffectFeedback, as
            // CompatibleFeedbackTypes declares; any other type throws InvalidCastException.
            var castedEffect = (ActivateTileEffectFeedback)effectFeedback;

            // This one indexer lookup of the stepping agent feeds the timeline scope and all the
            // activity parameters.
            var activatingAgent = mScene.VisualEntityManager[castedEffect.SteppingAgentID];

            var scope = new TimelineScope(activatingAgent, mTimelineFactory, 7);

            var activityParameters = new VisualActivityParameterBuilder(mScene)
                    .WithSource(activatingAgent)
                    .WithMainTarget(activatingAgent)
                    .WithSourceWorldPosition(activatingAgent.WorldPosition)
                    .WithTargetWorldPosition(activatingAgent.WorldPosition)
                    .WithVisualActivityParameterSource(new VisualActivityParameterSource(new[] { castedEffect.SteppingAgentID }, castedEffect.SteppingAgentID, castedEffect.SteppingAgentID))
                    .WithForcedMovementConfigurations(mForcedMovementConfigurationFactory.CreateForceMovementConfigurations(castedEffect.EffectFeedback))
                    .WithTimeslices(castedEffect.EffectFeedback.TimeKeysToTimeSlices);

            // Each involved agent ID from the inner feedback is resolved through the scene's
            // entity manager and added with WithTarget, in addition to the main target.
            castedEffect.EffectFeedback.GetAllInvolvedAgentIDs().Select(id => mScene.VisualEntityManager[id]).Apply(target => activityParameters.WithTarget(target));

            var visualizationQueue = new VisualizationQueue();

            // The status effect ID is cast to ulong to compare with the presentation data Id, and
            // the first match wins.
            var presentationData = mTileEffectPresentationData.FirstOrDefaultAotCompatible(t => t.Id == (ulong)castedEffect.StatusEffectId);
            var prefabPath = presentationData != null ? presentationData.PrefabPath : null;
            // A missing entry or a missing path only logs a warning; the timeline step below is
            // still queued with a null path.
            if (prefabPath == null) Logger.Warning("TileEffectPrefabPath not defined for id: {0}", castedEffect.StatusEffectId);

            visualizationQueue.Then(scope.CreateAndStartTimeline(activityParameters.Build(), prefabPath));

            // For example, a status effect ID of 12 gives the event name
            // OnEvent_TileEffectWithId_12.
            var eventIdentifier = "OnEvent_TileEffectWithId_" + castedEffect.StatusEffectId;
            visualizationQueue.Then(scope.FireEvent(eventIdentifier));

            // The wait step uses the update dispatcher and is queued after the timeline start and
            // the event.
            visualizationQueue.Then(scope.WaitToPlay(mUpdateDispatcher));

            // The tutorial trigger is wrapped as a queue item and added last, only when the
            // feedback carries a TutorialId.
            visualizationQueue.ThenIf(castedEffect.TutorialId != null,
                                      new ActionAsVisualizationItem(
                                          () => mTutorialSystem.Trigger(castedEffect.TutorialId)));
            return visualizationQueue;
        }
    }
}
