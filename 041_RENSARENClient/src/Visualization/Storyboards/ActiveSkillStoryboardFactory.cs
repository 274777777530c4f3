/*
 * Builds the visualization item that plays an activated skill in a mission scene. CreateStoryboard
 * wraps a new queue: it first marks the selection busy, then lets a setup action fill in the body,
 * then marks the selection ready if the active entity still has health. For a successful skill,
 * the body pauses the scene timer and may queue face-target, aether-shell and main timelines that
 * all come from one parameter builder. It may then move the camera and turn the attacker, plays
 * the effect feedback, sends completion messages and resumes the timer. A failed skill gets only
 * the busy and ready steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Animation;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    /// <summary>
    /// Keeps only the seven collaborators passed in, so each CreateStoryboard call builds its own
    /// new queue and shares no per-event state.
    /// </summary>
    public class ActiveSkillStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IMoveToTargetModule mCameraMoveToModule;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IEffectFeedbackToVisualizationItemConverter mEffectFeedbackConverter;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IForcedMovementConfigurationFactory mForcedMovementConfigurationFactory;
        private readonly ITutorialSystem mTutorialSystem;

        public ActiveSkillStoryboardFactory(IScene scene, IMoveToTargetModule moveToTargetModule, IUpdateDispatcher updateDispatcher,
                                            IEffectFeedbackToVisualizationItemConverter effectFeedbackConverter, TimelineFactory timelineFactory,
                                            IForcedMovementConfigurationFactory forcedMovementConfigurationFactory, ITutorialSystem tutorialSystem)
        {
            mScene = scene;
            mCameraMoveToModule = moveToTargetModule;
            mUpdateDispatcher = updateDispatcher;
            mEffectFeedbackConverter = effectFeedbackConverter;
            mTimelineFactory = timelineFactory;
            mForcedMovementConfigurationFactory = forcedMovementConfigurationFactory;
            mTutorialSystem = tutorialSystem;
        }

        #region Logging
        /// <summary>
        /// Because of the Conditional attribute, calls to this method are dropped unless VERBOSE is
        /// defined where they are compiled.
        /// </summary>
        [Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning("ActiveSkillStoryboardFactory.cs:" + message, parameters);
        }
        #endregion

        public IVisualizationItem CreateStoryboard(ActivateSkillVisualizationEvent @event)
        {
            return CreateWrappedVisualizationQueue(GetQueueSetup(@event));
        }

        /// <summary>
        /// A failed skill gets a no-op setup, so the wrapper still adds its busy and ready steps.
        /// </summary>
        private Action<IVisualizationQueue> GetQueueSetup(ActivateSkillVisualizationEvent @event)
        {
            return @event.SkillWasSuccessful
                ? (visualizationQueue => SetupQueueForSuccessfulSkill(visualizationQueue, @event))
                : ((IVisualizationQueue visualizationQueue) => { });
        }

        /// <summary>
        /// The attacker's entity is looked up once; it is used after the timeline block too, for
        /// the scripted action verificator and the rotation.
        /// </summary>
        private void SetupQueueForSuccessfulSkill(IVisualizationQueue visualizationQueue, ActivateSkillVisualizationEvent @event)
        {
            var source = mScene.VisualEntityManager[@event.AttackerId];

            // The timer is paused first and resumed by the last step, so every step in between
            // runs while it is paused.
            visualizationQueue.ThenDo(mScene.PauseTimer);

            // Without a visual activity, no timelines are queued and the skill goes straight to
            // the camera and effect feedback steps.
            if (!string.IsNullOrEmpty(@event.PresentationData.VisualActivity))
            {
                // SingleOrDefault returns null when no core matches and throws when more than one
                // does; the target core is whichever core belongs to a different player.
                var sourceCore = mScene.VisualEntityManager.SingleOrDefault(e => e.IsCore && e.PlayerID == source.PlayerID);
                var targetCore = mScene.VisualEntityManager.SingleOrDefault(e => e.IsCore && !(e.PlayerID == source.PlayerID));
                // A missing source core is only logged; null is still handed to the builder.
                if (sourceCore == null)
                    Logger.Info("ASSF: sourCore=null.");

                // The builder is configured once and Build is called for each timeline, so every
                // timeline receives parameters from the same settings.
                var visualActivityParameterBuilder = new VisualActivityParameterBuilder(mScene)
                    .WithSource(source)
                    .WithSourceCore(sourceCore)
                    .WithTargetCore(targetCore)
                    .WithSourceGridPosition(@event.SourceGridPosition)
                    .WithTargetGridPosition(@event.TargetGridPosition)
                    .WithTargetWorldPosition(mScene.GridCoordinateMapper.MapToWorldCoordinates(@event.TargetGridPosition))
                    .WithForcedMovementConfigurations(mForcedMovementConfigurationFactory.CreateForceMovementConfigurations(@event.EffectFeedback))
                    .WithVisualActivityParameterSource(@event.EffectFeedback)
                    .WithTimeslices(@event.EffectFeedback.TimeKeysToTimeSlices)
                    .WithAoeTargetWorldPositions(@event.AoETargetGridPositions.Select(p => mScene.GridCoordinateMapper.MapToWorldCoordinates(p)))
                    .WithTutorialTrigger(mTutorialSystem.Trigger)
                    .WithOpenSkillActivationWindow(() => MissionInstance.Messaging.SendMessage(new OpenSkillActivationMessage(@event.PresentationData)))
                    .WithCloseSkillActivationWindow(() => MissionInstance.Messaging.SendMessage(CloseSkillActivationMessage.Instance));
                // The main target is set only when the event names a defender.
                if (@event.DefenderId.HasValue)
                    visualActivityParameterBuilder.WithMainTarget(mScene.VisualEntityManager[@event.DefenderId.Value]);
                // Every agent involved in the effect feedback is added as a target.
                GetAffectedAgents(@event).Apply(target => visualActivityParameterBuilder.WithTarget(target));

                // GetAffectedAgents returns a deferred LINQ query, so the message receives a
                // sequence that resolves entities each time it is enumerated.
                visualizationQueue.ThenDo(() => MissionInstance.Messaging.SendMessage(new StartedSkillActivationMessage(source, GetAffectedAgents(@event))));
                // Only agents get the face-target timeline, and the queue waits for it to finish
                // before any later timeline starts.
                if (source is IVisualAgent)
                {
                    var faceTargetScope = new TimelineScope(source, mTimelineFactory, 7);
                    visualizationQueue.Then(faceTargetScope.CreateAndStartTimeline(visualActivityParameterBuilder.Build(),
                        "FX/Prefabs/FaceTargetTimeline"));
                    visualizationQueue.Then(faceTargetScope.WaitToPlay(mUpdateDispatcher));
                }

                var mainScope = new TimelineScope(source, mTimelineFactory, 15);
                // For an aether shell, the pre-shell camera timeline is played and awaited, and
                // then the after-shell timeline is started ahead of the main timeline.
                if (@event.PresentationData.IsAetherShell())
                {
                    var afterShellScope = new TimelineScope(source, mTimelineFactory, 10);
                    visualActivityParameterBuilder.WithSourceCore(sourceCore);
                    visualActivityParameterBuilder.WithTargetCore(targetCore);
                    var preShellScope = new TimelineScope(source, mTimelineFactory, 10);
                    visualizationQueue.Then(preShellScope.CreateAndStartTimeline(visualActivityParameterBuilder.Build(),
                        "FX/Prefabs/CaptainActionCamTimeline"));
                    visualizationQueue.Then(preShellScope.WaitToPlay(mUpdateDispatcher));
                    
                    // No wait follows the after-shell timeline, so the main timeline is queued
                    // right after it starts.
                    visualizationQueue.Then(afterShellScope.CreateAndStartTimeline(visualActivityParameterBuilder.Build(),
                        "FX/Prefabs/AetherShells/AfterShell_Timeline"));
                }
                visualizationQueue.Then(mainScope.CreateAndStartTimeline(visualActivityParameterBuilder.Build(), @event.PresentationData.VisualActivity));
                // The ActionCam event is fired on the main timeline after it starts, and the queue
                // then waits for it to play.
                visualizationQueue.Then(mainScope.FireEvent("ActionCam"));
                visualizationQueue.Then(mainScope.WaitToPlay(mUpdateDispatcher));
            }

            // The camera move and turn are skipped when the skill applies to the attacker itself
            // or when the feedback leaves any core at zero health or below.
            if (!@event.IsAppliedToAttacker && !IsAnyCoreDead(@event))
            {
                // The camera frames the combined bounds of the non-core agents involved, and the
                // attacker turns along the vector from its position to the target cell's world
                // position.
                visualizationQueue.Then(new MoveCameraToAgentVisualizationItem(GetCombinedBounds(@event.EffectFeedback.GetAllInvolvedAgentIDs()), mCameraMoveToModule, 0.5f))
                                    .Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new RotateAgentTask(source, mScene.GridCoordinateMapper.MapToWorldCoordinates(@event.TargetGridPosition) - source.WorldPosition)));
            }

            // The scripted action is consumed and completion is announced only after the effect
            // feedback steps.
            visualizationQueue.ThenEffectFeedback(mScene, mEffectFeedbackConverter, @event.EffectFeedback)
                .ThenDo(source.ScriptedActionVerificator.ConsumeCurrentAction)
                .ThenDo(() => MissionInstance.Messaging.SendMessage(CompletedActionMessage.Instance));

            visualizationQueue.ThenDo(mScene.ResumeTimer);
        }

        /// <summary>
        /// Walks every time key's timed steps, keeps the entries whose agent is a core, and looks
        /// for damage feedback at zero health or below; a core hit down to CurrentHealth 0 makes
        /// this true.
        /// </summary>
        private bool IsAnyCoreDead(ActivateSkillVisualizationEvent @event)
        {
            return @event.EffectFeedback.GetAllTimeKeys().SelectMany(k => @event.EffectFeedback.GetTimedStepsForTimeKey(k))
                .Where(kvp => mScene.VisualEntityManager[kvp.Key].IsCore)
                .SelectMany(kvp => kvp.Value).OfType<DamageEffectFeedback>().Any(f => f.CurrentHealth <= 0);
        }

        private IEnumerable<IVisualEntity> GetAffectedAgents(ActivateSkillVisualizationEvent @event)
        {
            return @event.EffectFeedback.GetAllInvolvedAgentIDs()
                .Select(k => mScene.VisualEntityManager[k]);
        }

        /// <summary>
        /// Cores are left out; with no non-core agents the result is a default Bounds of zero size
        /// at the origin. For example, size-2 boxes centred at (0,0,0) and (4,0,0) combine to
        /// centre (2,0,0) with size (6,2,2).
        /// </summary>
        private Bounds GetCombinedBounds(IEnumerable<int> agents)
        {
            var involvedAgents = agents.Select(id => mScene.VisualEntityManager[id]);

            List<Bounds> involvedNonCoreAgentBounds = involvedAgents.Where(candidate => !candidate.IsCore).Select(candidate => candidate.Bounds).ToList();
            // Starting from the first box instead of a default Bounds keeps the origin out of the
            // result; encapsulating the first box again leaves it unchanged.
            var combinedBounds = involvedNonCoreAgentBounds.Count == 0 ? new Bounds() : involvedNonCoreAgentBounds.First();
            foreach (var bounds in involvedNonCoreAgentBounds)
                combinedBounds.Encapsulate(bounds);
            return combinedBounds;
        }

        /// <summary>
        /// Steps are appended around the setup action, so busy is always first and the ready check
        /// is always last.
        /// </summary>
        private IVisualizationItem CreateWrappedVisualizationQueue(Action<IVisualizationQueue> queueSetupAction)
        {
            var visualizationQueue = new VisualizationQueue()
                .ThenDo(mScene.Selection.OnBusy);

            queueSetupAction(visualizationQueue);

            visualizationQueue
                .ThenDo(() =>
                {
                    // The active entity is read when this step runs; if its health is zero or
                    // below, OnReady is not called here.
                    if (mScene.Selection.ActiveEntity.Health > 0)
                        mScene.Selection.OnReady();
                });

            return visualizationQueue;
        }
    }
}
