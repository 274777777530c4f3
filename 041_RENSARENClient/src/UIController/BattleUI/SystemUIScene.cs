#region

using System;
using Dalvevio.Audio;
using Dalvevio.Platform;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

#endregion

namespace RENSAREN.Client.UIController.BattleUI
{
    /// <summary>
    /// Hosts the loading and splash screen controllers for the system scene and owns their
    /// lifetime.
    /// </summary>
    public class SystemUIScene : IUserInterfaceScene
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly LoadingScreenUIController mLoadingScreenController;
        private readonly SplashScreenUiController mSplashScreenController;
        private readonly SystemUIView mView;

        public SystemUIScene(Scene scene, ISystemUIViewModel systemUiViewModel, IInputManager inputManager,
            IPlatform platform, IAudioEngine audioEngine)
        {
            mView = new SystemUIView(scene);

            // Every root of the scene is kept across scene loads, so the loading and splash
            // screens stay alive while other scenes load.
            foreach (var root in scene.GetRootGameObjects())
            {
                Object.DontDestroyOnLoad(root);
            }

            mLoadingScreenController = new LoadingScreenUIController(mView.LoadingScreen,
                systemUiViewModel.GenericLoadingScreenViewModel, audioEngine);
            mSplashScreenController =
                new SplashScreenUiController(mView.SplashScreen, systemUiViewModel, inputManager, platform);
            mBindings.Initialize();
        }

        /// <summary>
        /// Disposes the scene's own bindings first, then each child controller, so their bindings
        /// and input registrations are released.
        /// </summary>
        public void Dispose()
        {
            mBindings.Dispose();
            mLoadingScreenController.Dispose();
            mSplashScreenController.Dispose();
        }
    }
}
