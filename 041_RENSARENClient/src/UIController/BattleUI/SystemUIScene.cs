/*
 * Wraps a Unity scene that holds the system UI, which is the generic loading screen and the splash
 * screen. The constructor builds the view from the scene and marks each root object with
 * DontDestroyOnLoad, so later scene loads do not destroy them. It then creates one controller per
 * screen and hands each its own view model. Show and Hide switch all root objects on or off, and
 * only Hide raises Hidden. Dispose passes disposal on to both controllers.
 */
#region

using System;
using System.Collections.Generic;
using Dalvevio.Audio;
using Dalvevio.Platform;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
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
    public class SystemUIScene : IUserInterfaceScene
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly LoadingScreenUIController mLoadingScreenController;
        private readonly SplashScreenUiController mSplashScreenController;
        private readonly SystemUIView mView;
        private readonly Scene mScene;

        public SystemUIScene(Scene scene, ISystemUIViewModel systemUiViewModel, IInputManager inputManager,
            IPlatform platform, IAudioEngine audioEngine)
        {
            // The view is built from the scene before the controllers, because each controller is
            // given one of its sub-views.
            mView = new SystemUIView(scene);
            mScene = scene;

            // Without DontDestroyOnLoad, Unity would destroy these roots as soon as another scene
            // is loaded non-additively.
            foreach (var root in scene.GetRootGameObjects())
            {
                Object.DontDestroyOnLoad(root);
            }

            // The loading screen controller gets only the generic loading screen view model and
            // the audio engine. The splash controller gets the whole system UI view model, because
            // it reads system-level flags as well.
            mLoadingScreenController = new LoadingScreenUIController(mView.LoadingScreen,
                systemUiViewModel.GenericLoadingScreenViewModel, audioEngine);
            mSplashScreenController =
                new SplashScreenUiController(mView.SplashScreen, systemUiViewModel, inputManager, platform);
            mBindings.Initialize();
        }

        /// <summary>
        /// The screens are drawn by the Unity UI of the scene's roots, so the scene holds no NGUI
        /// anchors or panels.
        /// </summary>
        public IEnumerable<IAnchorWrapper> Anchors { get { return new IAnchorWrapper[0]; } }
        public IEnumerable<IUserInterfaceBase> Panels { get { return new IUserInterfaceBase[0]; } }

        /// <summary>
        /// Raised only at the end of Hide. Show raises no event.
        /// </summary>
        public event Action Hidden;

        /// <summary>
        /// Activating the roots only shows them. The splash screen itself can still stay hidden
        /// through its own visibility binding.
        /// </summary>
        public void Show()
        {
            foreach (var root in mScene.GetRootGameObjects())
            {
                root.SetActive(true);
            }
        }

        /// <summary>
        /// Deactivates every root of the scene and then raises Hidden.
        /// </summary>
        public void Hide()
        {
            foreach (var root in mScene.GetRootGameObjects())
            {
                root.SetActive(false);
            }
            Hidden?.Invoke();
        }

        /// <summary>
        /// Disposing the splash controller also drops its any-key input registration.
        /// </summary>
        public void Dispose()
        {
            mBindings.Dispose();
            mLoadingScreenController.Dispose();
            mSplashScreenController.Dispose();
        }
    }
}
