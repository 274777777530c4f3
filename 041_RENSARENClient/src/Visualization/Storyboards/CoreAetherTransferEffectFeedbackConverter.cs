/*
 * Turns a CoreAetherTransferEffectFeedback into a VisualizationQueue that plays an aether-transfer
 * activity on the target entity. It then fires one of three named timeline events, chosen by
 * whether source and target are the same entity and which of them are cores. The scene supplies
 * the entity lookup, the grid-to-world mapping and the core test. The timeline factory backs a
 * TimelineScope that both starts the timeline and receives the event. Feedback marked invisible,
 * or naming an entity that is absent from the scene, yields an empty queue rather than null.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class CoreAetherTransferEffectFeedbackConverter : IEffectFeedbackConverter
    {
        private readonly IScene mScene;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly string mAetherTransferEffect;

        /// <summary>
        /// Calls to this helper, including the evaluation of their arguments, are removed at
        /// compile time unless the VERBOSE symbol is defined. The file name is put in front of the
        /// message before it is formatted.
        /// </summary>
        [System.Diagnostics.Conditional("VERBOSE")]
        [StringFormatMethod("message")]
        private static void LogInfo(string message, params object[] parameters)
        {
            Logger.Info("CoreAetherTransferEffectFeedbackConverter.cs:" + message, parameters);
        }

        public CoreAetherTransferEffectFeedbackConverter(IScene scene, TimelineFactory timelineFactory,
                                                         IUpdateDispatcher updateDispatcher, string aetherTransferEffect)
        {
            mScene = scene;
            mTimelineFactory = timelineFactory;
            mUpdateDispatcher = updateDispatcher;
            mAetherTransferEffect = aetherTransferEffect;
        }

        /// <summary>
        /// Declares the single feedback type this converter handles; the iterator yields it again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get { yield return typeof (CoreAetherTransferEffectFeedback); }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, AnEffectFeedback effectFeedback)
        {
            var finishedStoryboard = new VisualizationQueue();
            // The cast throws InvalidCastException for any feedback type other than the one
            // declared in CompatibleFeedbackTypes.
            var coreAetherTransferEffectFeedback = (CoreAetherTransferEffectFeedback)effectFeedback;
            // This check runs before any entity lookup, so an invisible transfer returns an empty
            // queue even when its entities are missing.
            if (effectFeedback.VisualizationHint == "Invisible") return finishedStoryboard;

            var source = (mScene.VisualEntityManager.Exists(coreAetherTransferEffectFeedback.SourceId)) ? mScene.VisualEntityManager[coreAetherTransferEffectFeedback.SourceId] : null;
            var target = (mScene.VisualEntityManager.Exists(coreAetherTransferEffectFeedback.TargetId)) ? mScene.VisualEntityManager[coreAetherTransferEffectFeedback.TargetId] : null;
            // Both entities are needed by the builder and by the core tests below, so if either id
            // is unknown the empty queue is returned.
            if (source == null || target == null) return finishedStoryboard;
            
            // The scope is bound to the target, so the timeline and any event fired below belong
            // to the target entity.
            var timelineScope = new TimelineScope(target, mTimelineFactory, 7);
            var activityParameter = new VisualActivityParameterBuilder(mScene)
                .WithSource(source)
                .WithTarget(target)
                .WithMainTarget(target)
                .WithSourceWorldPosition(
                    mScene.GridCoordinateMapper.MapToWorldCoordinates(coreAetherTransferEffectFeedback.SourcePosition))
                .WithTargetWorldPosition(
                    mScene.GridCoordinateMapper.MapToWorldCoordinates(coreAetherTransferEffectFeedback.TargetPosition))
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(
                    new[] {
                              coreAetherTransferEffectFeedback.SourceId, 
                              coreAetherTransferEffectFeedback.TargetId
                          }, coreAetherTransferEffectFeedback.SourceId, 
                              coreAetherTransferEffectFeedback.TargetId))
                .WithTimeslices(coreAetherTransferEffectFeedback.EffectFeedback.TimeKeysToTimeSlices)
                .Build();
            // The three conditions exclude one another, so at most one event fires. For example, a
            // champion sending aether to a core fires CoreFromChampAetherGain. A core sending to a
            // different non-core entity fires none. A core sending to itself fires
            // CoreSelfAetherGain only when the hint is AetherBolt.
            finishedStoryboard
                .Then(timelineScope.CreateAndStartTimeline(activityParameter, target.VisualizationData.VisualActivity))
                .ThenIf(source != target && !mScene.IsEntityACore(source), () => timelineScope.FireEvent("CoreFromChampAetherGain"))
                .ThenIf(source != target && mScene.IsEntityACore(source) && mScene.IsEntityACore(target), () => timelineScope.FireEvent("CoreToCoreAetherGain"))
                .ThenIf(coreAetherTransferEffectFeedback.VisualizationHint == "AetherBolt" &&
                        source == target && mScene.IsEntityACore(source), () => timelineScope.FireEvent("CoreSelfAetherGain"));
            return finishedStoryboard;
        }
    }
}
