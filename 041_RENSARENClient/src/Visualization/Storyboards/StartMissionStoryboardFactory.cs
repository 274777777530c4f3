/*
 * Builds the mission start storyboard. It picks the first player-controlled entity and the first
 * other entity, pauses the timer and disables selection, and then plays the intro spawn effect
 * built from those two entities. Selection is re-enabled only when the selected agent belongs to
 * the player. A tutorial event fires, the achievement popup controller is told to continue, and
 * the timer resumes. CreateSpawnVisualEffect runs the intro camera timeline from the source
 * entity, sends StartCoreSpawnAnimations, waits for the timeline, and then sends
 * MissionIntroFinishedMessage.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Effects;
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class StartMissionStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IReactiveTutorialSystem mTutorialSystem;
        private IAchievementPopupController mAchievementPopupController;

        public StartMissionStoryboardFactory(IScene scene, TimelineFactory timelineFactory, IUpdateDispatcher updateDispatcher, IReactiveTutorialSystem tutorialSystem, IAchievementPopupController achievementPopupController)
        {
            mAchievementPopupController = achievementPopupController;
            mScene = scene;
            mTimelineFactory = timelineFactory;
            mUpdateDispatcher = updateDispatcher;
            mTutorialSystem = tutorialSystem;
        }

        public IVisualizationItem CreateStoryboard()
        {
            var queue = new VisualizationQueue();

            // Either lookup may return null. The enemy may be absent, but the spawn effect reads
            // the player entity's ID, so at least one player-controlled entity is required.
            var playerAgent = mScene.VisualEntityManager.FirstOrDefaultAotCompatible(v => mScene.IsEntityControlledByPlayer(v));
            var enemyAgent = mScene.VisualEntityManager.FirstOrDefaultAotCompatible(v => !mScene.IsEntityControlledByPlayer(v));

            queue
                .ThenDo(mScene.PauseTimer)
                .ThenDo(() => mScene.Selection.Disable())
                .Then(CreateSpawnVisualEffect(playerAgent, enemyAgent))
                .ThenDoIf(
                    mScene.IsSelectedAgentControlledByPlayer,
                    () => mScene.Selection.Enable()
                )
                .ThenDo(() => mTutorialSystem.Fire(1443792))
                .Then(new ActionAsVisualizationItem(() => mAchievementPopupController.Continue()))
                .ThenDo(mScene.ResumeTimer);

            return queue;
        }

        /// <summary>
        /// The target list always holds the source ID and gains the target ID only when a target
        /// exists. For example, a source with ID 4 and no target gives the list { 4 } and a null
        /// target ID.
        /// </summary>
        private IVisualizationItem CreateSpawnVisualEffect(IVisualEntity source, IVisualEntity target)
        {
            var targets = new List<int> { source.ID };
            if (target != null) targets.Add(target.ID);
            var paramBuilder = new VisualActivityParameterBuilder(mScene)
                .WithSource(source)
                .WithTarget(target)
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(targets, source.ID, target?.ID))
                .WithTutorialSystem(mTutorialSystem);

            var scope = new TimelineScope(source, mTimelineFactory, 73317331);
            // The start-animations message is sent right after the timeline is started and before
            // the wait on it, so the core animations run alongside the intro.
            var introTimelineQueue = new VisualizationQueue()
                .Then(scope.CreateAndStartTimeline(paramBuilder.Build(), "FX/Prefabs/IntroCameraTimeline"))
                .ThenDo(() => MissionInstance.Messaging.SendMessage(new StartCoreSpawnAnimations()))
                .Then(scope.WaitToPlay(mUpdateDispatcher));

            // The finish message is appended after the wait, so it is sent only once the timeline
            // step has completed.
            return introTimelineQueue.ThenDo(() => MissionInstance.Messaging.SendMessage(new MissionIntroFinishedMessage()));
        }
    }
}
