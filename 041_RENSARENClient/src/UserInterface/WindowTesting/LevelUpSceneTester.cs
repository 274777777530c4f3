/*
 * Shows the level-up scene on its own as a Unity component. On Awake it builds a logic root from
 * the UIRoot's scaling settings, creates the scene logic, gives it a fake view model made from the
 * inspector's Data, and shows it. Each frame it advances the scene's update dispatcher by time
 * scaled with TimeScale.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.UserInterface.LevelUpScene;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Logging;

namespace RENSAREN.Client.UserInterface.WindowTesting
{
    using UnityEngine;
    public class LevelUpSceneTester : MonoBehaviour
    {
        public float TimeScale = 1.0f;
        public UIRoot Root;

        private LogicRoot mLogicRoot;

        private LevelUpSceneLogic mScene;

        private UpdateDispatcher mUpdateDispatcher;

        public LevelUpDataSceneData Data;

        #region Unity API
        private void Awake()
        {
            Logger.LoggerInstance = new UnityLogger(false);
            mLogicRoot = new LogicRoot(Root.gameObject, Root.manualHeight, Root.minimumHeight, Root.maximumHeight, Root.scalingStyle);
            mScene = new LevelUpSceneLogic(mLogicRoot);
            mUpdateDispatcher = new UpdateDispatcher();
            mScene.SetData(new FakeLevelUpSceneViewModel(Data), mUpdateDispatcher, new FakeHardcurrencyBalanceViewModel());
            mScene.Show();
        }

        private void Update()
        {
            // Dividing Time.deltaTime by Time.timeScale recovers the unscaled step, and TimeScale
            // then multiplies both values. At deltaTime 0.02, Unity scale 0.5 and TimeScale 2,
            // this passes 0.04 and 0.08. When Unity's scale is 0, the second value is 0 rather
            // than a division by zero.
            mUpdateDispatcher.Update(new DeltaTime(Time.deltaTime * TimeScale, TimeScale * (Time.timeScale > 0.0f ? Time.deltaTime/Time.timeScale : 0.0f)));
        }

        #endregion
    }
}
