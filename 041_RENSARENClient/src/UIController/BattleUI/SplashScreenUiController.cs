/*
 * Shows the splash screen only while three flags all hold: the splash view model's Visibility, the
 * system UI's StaticDataLoaded and its SplashScreenFinished. While they hold, the controller
 * listens for an any-key input action, and that input can continue past the splash. The
 * constructor registers every binding and then initializes them. UpdateVisibility owns the input
 * registration, creating it when the splash is shown and disposing it when it is hidden. Dispose
 * releases both the bindings and any registration still held.
 */
#region

using System;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using static RENSAREN.Client.UserInterface.SystemUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;

#endregion

namespace RENSAREN.Client.UIController.BattleUI
{
    public class SplashScreenUiController : IDisposable
    {
        private readonly IInputManager mInputManager;
        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly IPlatform mPlatform;
        private readonly SplashScreenView mView;
        private readonly ISystemUIViewModel mSystemUIViewModel;
        private readonly ISplashScreenViewModel mViewModel;
        /// <summary>
        /// Holds the any-key input registration only while the splash screen is shown; null
        /// otherwise.
        /// </summary>
        private IDisposable mInputActionList;

        public SplashScreenUiController(SplashScreenView splashScreenView, ISystemUIViewModel systemUIViewModel,
            IInputManager inputManager, IPlatform platform)
        {
            mView = splashScreenView;
            mSystemUIViewModel = systemUIViewModel;
            mViewModel = systemUIViewModel.SplashScreen;
            mInputManager = inputManager;
            mPlatform = platform;

            // The prompt text is translated from its key once, when the controller is built.
            mView.PressAnyKey.Text = LocalizationManager.Translate("Misc.PressAnyKeyId");
            mBindings.MultiValue(mViewModel.Visibility, mSystemUIViewModel.StaticDataLoaded,
                mSystemUIViewModel.SplashScreenFinished, UpdateVisibility);
            // The continue prompt uses the same two system flags as the screen itself, so it can
            // only appear while the screen is visible.
            mBindings.MultiValue(mViewModel.ShowContinueText, mSystemUIViewModel.StaticDataLoaded,
                mSystemUIViewModel.SplashScreenFinished,
                (showText, staticDataLoaded, splashScreenFinished) =>
                    mView.PressAnyKey.gameObject.SetActive(showText & staticDataLoaded & splashScreenFinished));
            // An empty or null text id hides the message panel instead of translating an empty
            // key.
            mBindings.Bind(mViewModel.MessageTextId, textId =>
            {
                if (!string.IsNullOrEmpty(textId))
                {
                    mView.MessageText.Text = LocalizationManager.Translate(textId);
                    mView.MessagePanel.gameObject.SetActive(true);
                }
                else
                {
                    mView.MessagePanel.gameObject.SetActive(false);
                }
            });
            // Called only after every binding above has been registered.
            mBindings.Initialize();
        }

        public void Dispose()
        {
            mBindings.Dispose();
            // The input registration is disposed as well, so no key press can reach
            // OnAnyKeyPressed after disposal.
            mInputActionList?.Dispose();
        }

        /// <summary>
        /// The shown screen and the input registration are driven by the same three-flag condition,
        /// so key presses are only listened for while the splash is visible.
        /// </summary>
        private void UpdateVisibility(bool show, bool staticDataLoaded, bool splashScreenFinished)
        {
            mView.gameObject.SetActive(show & staticDataLoaded & splashScreenFinished);
            if (show & staticDataLoaded &
                splashScreenFinished)
            {
                mInputActionList = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.Default_AnyKey,
                    data => { OnAnyKeyPressed(); }));
            }
            else
            {
                if (mInputActionList != null)
                {
                    mInputActionList.Dispose();
                    mInputActionList = null;
                }
            }
        }

        private void OnAnyKeyPressed()
        {
            // Because && short-circuits, EngageUser(true) is called only after all three
            // view-model checks pass. Continue runs only if EngageUser also returns true.
            if (mViewModel.Visibility.Value && mViewModel.ShowContinueText.Value &&
                mSystemUIViewModel.StaticDataLoaded.Value &&
                mPlatform.EngageUser(true))
            {
                Logger.Debug.Info("SplashScreenUiController.Continue");
                mViewModel.Continue();
            }
        }
    }
}
