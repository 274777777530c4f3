/*
 * Sends each effect feedback to a converter chosen by the feedback's exact runtime type. The
 * constructor builds every converter once, gives each the scene, dispatcher, timeline factory,
 * tutorial system or presentation data it needs, and registers it under each type it declares
 * compatible. ConvertEffectFeedbacks packs the skill data, source, target, source core and time
 * slices into one FeedbackConverterParameters and passes it, with the feedback, to the matching
 * converter.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Visualization.Storyboards.ForcedMovement;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    internal class EffectFeedbackToVisualizationItemConverter : IEffectFeedbackToVisualizationItemConverter
    {
        private readonly IScene mScene;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly FollowTargetModule mCameraFollowModule;
        private readonly ITutorialSystem mTutorialSystem;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IForcedMovementConfigurationFactory mForcedMovementConfigurationFactory;
        private readonly MissionPresentationData mMissionPresentationData;

        /// <summary>
        /// Keyed by concrete feedback type and built with an AotCompatibleComparer rather than the
        /// default comparer.
        /// </summary>
        private readonly Dictionary<Type, IEffectFeedbackConverter> mEffectTypeLookup;
        private readonly IEnumerable<TileEffectPresentationData> mTileEffectPresentationData;
        private readonly IPresentationData mPresentationData;

        public EffectFeedbackToVisualizationItemConverter(
            IScene scene,
            IUpdateDispatcher updateDispatcher,
            FollowTargetModule cameraFollowModule,
            IPresentationData presentationData,
            ITutorialSystem tutorialSystem,
            TimelineFactory timeLineFactory,
            IForcedMovementConfigurationFactory forcedMovementConfigurationFactory)
        {
            mPresentationData = presentationData;
            // Mission and TileEffectPresentationData are read here, so a null presentationData
            // throws in the constructor.
            mMissionPresentationData = presentationData.Mission;
            mTileEffectPresentationData = presentationData.TileEffectPresentationData;
            mScene = scene;
            mUpdateDispatcher = updateDispatcher;
            mCameraFollowModule = cameraFollowModule;
            mTutorialSystem = tutorialSystem;
            mEffectTypeLookup = new Dictionary<Type, IEffectFeedbackConverter>(new AotCompatibleComparer<Type>());
            mTimelineFactory = timeLineFactory;
            mForcedMovementConfigurationFactory = forcedMovementConfigurationFactory;

            // Runs last, after every field that the converters take has been assigned. Called
            // earlier, it would hand them null dependencies, and reading AetherTransferEffect
            // would throw.
            InitializeTypeLookup();
        }

        private void InitializeTypeLookup()
        {
            AddConverter(new DamageEffectToVisualizationItemConverter(mUpdateDispatcher, mTimelineFactory, mTutorialSystem, mScene));
            AddConverter(new HealEffectFeedbackToVisualizationItemConverter(mUpdateDispatcher));
            AddConverter(new CoreAetherTransferEffectFeedbackConverter(mScene, mTimelineFactory, mUpdateDispatcher, mMissionPresentationData.AetherTransferEffect));
            AddConverter(new RageReceivedEffectFeedbackToVisualizationItemConverter(mUpdateDispatcher, mTutorialSystem, mScene, mTimelineFactory));
            AddConverter(new ConsumeRageEffectFeedbackToVisualizationItemConverter(mUpdateDispatcher));
            AddConverter(new ActionEffectFeedbackToVisualizationItemConverter());
            AddConverter(new AgentMoveToVisualizationItemConverter(mScene, mTutorialSystem));
            AddConverter(new ActivateTileEffectFeedbackToVisualizationItemConverter(mScene, mTutorialSystem, mTimelineFactory, mUpdateDispatcher, mTileEffectPresentationData, mForcedMovementConfigurationFactory));
            AddConverter(new IgnoreItemConverter());
            AddConverter(new ShipActivityExecutedEffectFeedbackToVisualizationItemConverter(mScene, mUpdateDispatcher, mTimelineFactory, mForcedMovementConfigurationFactory, mPresentationData));
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when two converters declare the same type, so
        /// construction fails rather than one converter replacing the other. A converter that
        /// declares no types is never reached.
        /// </summary>
        private void AddConverter(IEffectFeedbackConverter converter)
        {
            converter.CompatibleFeedbackTypes.Apply(
                compatibleType => mEffectTypeLookup.Add(compatibleType, converter));
        }

        public IVisualizationItem ConvertEffectFeedbacks(IVisualAgent source, RuntimeSkillData runtimeSkillData, AnEffectFeedback effectFeedback, IVisualEntity targetEntity, IVisualEntity sourceCore, TimeKeysToTimeSlices timeSlices)
        {
            // GetType returns the concrete type, so a subclass of a registered feedback type finds
            // no converter unless it is registered itself.
            Type aType = effectFeedback.GetType();
            IEffectFeedbackConverter converter;
            // A new parameters object is built for each call, and the converters read the target,
            // source core and time slices from it.
            if (mEffectTypeLookup.TryGetValue(aType, out converter))
                return converter.ProcessVisualizationItem(new FeedbackConverterParameters { SkillData = runtimeSkillData, SourceEntity = source, TargetEntity = targetEntity, SourceCore = sourceCore, TimeSlices = timeSlices}, effectFeedback);
            // Reached when no converter claims the type. The message names the runtime type.
            throw new ArgumentException(string.Format("Unknown type of AnEffectFeedback: {0}", aType));
        }
    }
}
