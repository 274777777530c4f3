/*
 * Shows the mission-end reward dialog on its own. Awake builds the logic root and
 * MissionEndSceneLogic, then shows the reward panel. It hands the panel a
 * FakeRewardScreenStateViewModel built from the inspector's Data, plus a UI context that shares
 * this tester's update dispatcher. Update advances that dispatcher every frame with time scaled by
 * TimeScale.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.UserInterface.MissionEndScene;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Logging;

namespace RENSAREN.Client.UserInterface.WindowTesting
{
    using UnityEngine;
    public class MissionEndSceneTester : MonoBehaviour
    {
        public float TimeScale = 1.0f;
        public UIRoot Root;

        private LogicRoot mLogicRoot;

        private MissionEndSceneLogic mScene;

        private UpdateDispatcher mUpdateDispatcher;

        public RewardScreenData Data;

        #region Unity API
        private void Awake()
        {
            Logger.LoggerInstance = new UnityLogger(false);
            mLogicRoot = new LogicRoot(Root.gameObject, Root.manualHeight, Root.minimumHeight, Root.maximumHeight, Root.scalingStyle);
            mScene = new MissionEndSceneLogic(mLogicRoot);
            mUpdateDispatcher = new UpdateDispatcher();
            mScene.RewardDialogPanel.Show();
            // The UiContext shares mUpdateDispatcher with Update, so work the panel schedules
            // through it runs on this component's frames at this component's time scale.
            mScene.RewardDialogPanel.SetData(null, new FakeRewardScreenStateViewModel(Data), false, mScene.GetMatchesPlayedDialogPanel(), (a, b) => { }, false, new UiContext(mUpdateDispatcher, new UiConfiguration(), new ErrorView(mLogicRoot), new NullUserInputHistory()));
        }

        private void Update()
        {
            // Same time step as the level-up tester. With Unity's time scale at 0, the second
            // value is 0 instead of a division by zero.
            mUpdateDispatcher.Update(new DeltaTime(Time.deltaTime * TimeScale, TimeScale * (Time.timeScale > 0.0f ? Time.deltaTime/Time.timeScale : 0.0f)));
        }
        #endregion
    }
}
