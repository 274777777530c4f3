/*
 * Builds the sequence of visual steps that plays when a mission ends, as a VisualizationQueue
 * whose items run in the order they are added. A skipped match gets a queue that only sends a
 * leave-mission message. Otherwise the queue pauses achievement popups, stops the scene timer,
 * disables selection, waits 0.75 seconds, disposes the combat UI and broadcasts the match result.
 * It then plays the losing core's visual activity timeline, shows the end screen, and starts the
 * outro camera timeline. Both timelines are anchored on the losing core's visual entity, and the
 * winning core is passed only as the UI timeline's target core.
 */
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class EndMissionStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IMissionEndScreenManager mMissionEndScreenManager;
        private readonly IMissionUserInterfaceManager mUiManager;
        private readonly RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher mUpdateDispatcher;
        private readonly TimelineFactory mTimelineFactory;
        private readonly RENSAREN.Client.Interfaces.Metagameplay.IAchievementPopupController mAchievementPopupController;
        /// <summary>
        /// Only stores its collaborators; nothing is built or run until CreateStoryboard is called.
        /// </summary>
        public EndMissionStoryboardFactory(IScene scene
            , TimelineFactory timelineFactory
            , IMissionEndScreenManager missionEndScreenManager
            , IMissionUserInterfaceManager uiManager
            , RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher
            , RENSAREN.Client.Interfaces.Metagameplay.IAchievementPopupController achievementPopupController)
        {
            mAchievementPopupController = achievementPopupController;
            mScene = scene;
            mTimelineFactory = timelineFactory;
            mMissionEndScreenManager = missionEndScreenManager;
            mUiManager = uiManager;
            mUpdateDispatcher = updateDispatcher;
        }

        public IVisualizationItem CreateStoryboard(EndMissionVisualizationEvent feedback)
        {
            // A skipped match gets no visuals: the returned queue only sends LeaveMissionMessage
            // when it is run.
            if (feedback.MissionOutcome.WasMatchSkipped)
                return new VisualizationQueue().ThenDo(() => MissionInstance.Messaging.SendMessage(new LeaveMissionMessage()));

            // Both cores are looked up in VisualEntityManager by their core entity Id, so both
            // must already have visual entities.
            var losingEntity = feedback.MissionOutcome.LosingCoreEntity;
            var entity = mScene.VisualEntityManager[losingEntity.Id];
            var winningE = mScene.VisualEntityManager[feedback.MissionOutcome.WinningCoreEntity.Id];

            
            // The battlefield parameters use the losing entity as the source and as all three
            // values of the parameter source.
            var battleFieldParameters = new VisualActivityParameterBuilder(mScene).WithSource(entity).WithVisualActivityParameterSource(
                new VisualActivityParameterSource(new [] { entity.ID },entity.ID, entity.ID)).Build();

            // The UI parameters set the losing entity as target, source core and main target, and
            // the winning core as target core.
            var uiTimelineParameters = new VisualActivityParameterBuilder(mScene). WithSource(entity)
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(new[] { entity.ID }, entity.ID, entity.ID))
                .WithTarget(entity).WithSourceCore(entity).WithMainTarget(entity).WithTargetCore(winningE).Build();

            var winningPlayerId = feedback.MissionOutcome.WinningCoreEntity.PlayerID;
            var isWon = mScene.MatchesPlayer(winningPlayerId);
            // If IsOwnPlayer is true for the winner, the winner's id is used, otherwise the
            // loser's; the outcome type is computed for that id.
            var playerId = mScene.IsOwnPlayer(winningPlayerId) ? winningPlayerId : feedback.MissionOutcome.LosingCoreEntity.PlayerID;
            var outcome = feedback.MissionOutcome.GetMatchOutcomeType(playerId);

            // Each timeline has its own scope, so the UI timeline and the later outro camera
            // timeline are created and started separately.
            var battlefieldTimeline = new TimelineScope(entity, mTimelineFactory, 15);
            var uiTimeline = new TimelineScope(entity, mTimelineFactory, 15);

            // The 0.75 second delay falls after selection is disabled and before the combat UI is
            // disposed.
            var queue = new VisualizationQueue()
                .Then(new ActionAsVisualizationItem(() => mAchievementPopupController.Pause()))
                .Then(new ActionAsVisualizationItem(() => mScene.StopTimer()))
                .Then(new ActionAsVisualizationItem(() => mScene.Selection.Disable()))
                .Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(0.75f)))
                .ThenDo(mUiManager.DisposeCombatUserInterface)
                .ThenDo(delegate
                {
                    // isWon and outcome are captured when the storyboard is built, not recomputed
                    // when this step runs.
                    BattleStateEventMessagingSystem.Instance.SendMessage(new BattleStateInterpreter.MatchIsOverEvent(isWon, outcome));
                })
                .Then(uiTimeline.CreateAndStartTimeline(uiTimelineParameters, entity.VisualizationData.VisualActivity))
                .Then(uiTimeline.FireEvent("Die"))
                .Then(uiTimeline.WaitToPlay(mUpdateDispatcher))
                .Then(new ShowMissionEndScreenVisualizationItem(mMissionEndScreenManager,
                    feedback.MissionOutcome.WinningCoreEntity.PlayerID, feedback.MissionOutcome.LosingCoreEntity.PlayerID,
                    feedback.MissionOutcome.WasMatchCompleted))
                .Then(battlefieldTimeline.CreateAndStartTimeline(battleFieldParameters, "FX/Prefabs/OutroCameraTimeline"));
                    

            // The queue is returned without being run; the caller decides when it plays.
            return queue;
        }
    }
}
