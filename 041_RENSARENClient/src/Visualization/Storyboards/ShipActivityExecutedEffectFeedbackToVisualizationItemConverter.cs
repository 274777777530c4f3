/*
 * Turns a ShipActivityExecutedEffectFeedback into a two-step VisualizationQueue: first it starts a
 * timeline for the ship's activity prefab, then it waits on that timeline through the update
 * dispatcher. The ship entity acts as both source and main target, and its world position is used
 * for both ends. Each agent id that the inner effect feedback reports as involved is looked up and
 * added as a target. The forced-movement configurations and time slices also come from that inner
 * feedback, while the prefab path comes from presentation data keyed by the activity id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    class ShipActivityExecutedEffectFeedbackToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly IScene mScene;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IForcedMovementConfigurationFactory mForcedMovementConfigurationFactory;
        private readonly IPresentationData mPresentationData;

        public ShipActivityExecutedEffectFeedbackToVisualizationItemConverter(
            IScene scene,
            IUpdateDispatcher updateDispatcher,
            TimelineFactory timelineFactory,
            IForcedMovementConfigurationFactory forcedMovementConfigurationFactory, IPresentationData presentationData)
        {
            this.mScene = scene;
            this.mUpdateDispatcher = updateDispatcher;
            this.mTimelineFactory = timelineFactory;
            this.mForcedMovementConfigurationFactory = forcedMovementConfigurationFactory;
            mPresentationData = presentationData;
        }

        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get { yield return typeof (ShipActivityExecutedEffectFeedback); }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            // The cast throws InvalidCastException for any feedback type other than the one
            // declared in CompatibleFeedbackTypes.
            var shipActivityFeedback = (ShipActivityExecutedEffectFeedback)effectFeedback;
            var shipEntity = mScene.VisualEntityManager[shipActivityFeedback.ShipId];

            // The scope is bound to the ship, so the timeline started below and the wait that
            // follows both refer to the same ship.
            var source = new TimelineScope(shipEntity, mTimelineFactory, 15);
            // Build is held back until the timeline call so that the involved-agent targets can
            // still be added to this builder.
            var activityParameters = new VisualActivityParameterBuilder(this.mScene)
                .WithSource(shipEntity)
                .WithMainTarget(shipEntity)
                .WithSourceWorldPosition(shipEntity.WorldPosition)
                .WithTargetWorldPosition(shipEntity.WorldPosition)
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(new[] { shipActivityFeedback.ShipId }, shipActivityFeedback.ShipId, shipActivityFeedback.ShipId))
                .WithForcedMovementConfigurations(mForcedMovementConfigurationFactory.CreateForceMovementConfigurations(shipActivityFeedback.EffectFeedback))
                .WithTimeslices(shipActivityFeedback.EffectFeedback.TimeKeysToTimeSlices);
            // Each involved agent id is resolved through the entity manager indexer, and the
            // resulting entity is passed to WithTarget on the same builder.
            shipActivityFeedback.EffectFeedback.GetAllInvolvedAgentIDs().
                Select(id => mScene.VisualEntityManager[id]).Apply(target => activityParameters.WithTarget(target));

            var queue = new VisualizationQueue();

            var shipActivityPrefabPath = mPresentationData.Activities(shipActivityFeedback.ActivityId).VisualActivity;
            // A missing prefab path is only logged, and the null path is still passed on to
            // CreateAndStartTimeline.
            if (shipActivityPrefabPath == null) Logger.Warning("ShipActivityPrefabPath not defined for id: {0}",shipActivityFeedback.ActivityId);
            // The wait is queued after the start so that it applies to the timeline this scope has
            // just started.
            queue.Then(
                source.CreateAndStartTimeline(activityParameters.Build(), shipActivityPrefabPath)
            ).Then(
                source.WaitToPlay(mUpdateDispatcher)
            );

            return queue;
        }
        
    }
}
