using System;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit;
using RENSAREN.Client.Interfaces.UserInterface.ReadyScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client
{
    /// <summary>
    /// Owns the loading screen that is current: first the init loading scene of the start, then
    /// the default, ready or combat loading scenes the UI factory creates. Showing another screen
    /// disposes the current one, so at most one loading screen and one ready scene exist at a time.
    /// </summary>
    public class LoadingScreenManager : ILoadingScreenManager
    {
        private readonly IUserInterfaceElementFactory mUiFactory;
        private readonly IInstrumentation mInstrumentation;
        private ILoadingScreen mCurrentLoadingScreen;
        private IReadyScene mReadyScene;

        /// <summary>
        /// Raised when the current loading screen reports the player ready; handlers stay
        /// registered across screen changes.
        /// </summary>
        public event EventHandler OnPlayerReady;

        /// <summary>
        /// The init loading scene is already shown by the launcher, so it is the current screen
        /// until the first Dispose.
        /// </summary>
        public LoadingScreenManager(ILoadingSceneInit initLoadingScene, IUserInterfaceElementFactory uiFactory, IInstrumentation instrumentation)
        {
            mUiFactory = uiFactory;
            mInstrumentation = instrumentation;
            SetCurrentLoadingScreen(initLoadingScene);
        }

        public void ShowDefaultLoadingScreen(int numberOfSteps)
        {
            Dispose();
            var loadingScene = mUiFactory.CreateDefaultLoadingScene();
            loadingScene.SetData(mInstrumentation, numberOfSteps, false, false);
            SetCurrentLoadingScreen(loadingScene);
            loadingScene.Show();
        }

        /// <summary>
        /// The ready scene waits for the opponent; its back button closes it.
        /// </summary>
        public void ShowReadyScene(bool isScriptedMission)
        {
            Dispose();
            mReadyScene = mUiFactory.CreateReadyScreen();
            mReadyScene.SetData(DisposeReadyScene, isScriptedMission);
            mReadyScene.Show();
        }

        /// <summary>
        /// Creates the combat loading screen without showing it; SetPlayers and
        /// ShowCurrentLoadingScreen follow.
        /// </summary>
        public void PrepareCombatLoadingScreen()
        {
            Dispose();
            SetCurrentLoadingScreen(mUiFactory.CreateCombatLoadingScene());
        }

        public void ShowCurrentLoadingScreen()
        {
            if (mCurrentLoadingScreen != null)
            {
                mCurrentLoadingScreen.Show();
            }
        }

        public void OnMissionReady()
        {
            if (mCurrentLoadingScreen != null)
            {
                mCurrentLoadingScreen.OnMissionReady();
            }
        }

        public void SetPlayers(IClientPlayerInfo player1, IClientPlayerInfo avatarIconOwn, IClientMasterImageViewModel clientMasterImageViewModel, Action avatarIconOther, ISeasonScoreService scoreService)
        {
            if (mCurrentLoadingScreen != null)
            {
                mCurrentLoadingScreen.SetPlayers(player1, avatarIconOwn, clientMasterImageViewModel, avatarIconOther, scoreService);
            }
        }

        /// <summary>
        /// Closes whatever loading screen and ready scene are open; safe to call when none is.
        /// </summary>
        public void Dispose()
        {
            DisposeReadyScene();
            if (mCurrentLoadingScreen != null)
            {
                mCurrentLoadingScreen.OnPlayerReady -= OnCurrentPlayerReady;
                mCurrentLoadingScreen.Dispose();
                mCurrentLoadingScreen = null;
            }
        }

        private void DisposeReadyScene()
        {
            if (mReadyScene != null)
            {
                mReadyScene.Dispose();
                mReadyScene = null;
            }
        }

        private void SetCurrentLoadingScreen(ILoadingScreen loadingScreen)
        {
            mCurrentLoadingScreen = loadingScreen;
            mCurrentLoadingScreen.OnPlayerReady += OnCurrentPlayerReady;
        }

        private void OnCurrentPlayerReady(object sender, EventArgs args)
        {
            EventHandler handler = OnPlayerReady;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
