/*
 * Builds the video page of the settings menu on ASubSettingsUIController. Init creates left/right
 * panels for resolution, Xbox resolution, window mode, mouse lock and vsync, each only when its
 * settings entry is valid for this platform. When gamma correction is valid it adds a slider
 * backed by a separate preview scene, whose camera render texture is shown in the tooltip image
 * while the slider is selected. Apply overrides the base so that leaving the page can wait on a
 * confirm-or-cancel dialog. When the resolution has changed, a timed dialog asks whether to keep
 * it. Confirming goes through ConfirmApply and then back; cancelling calls the view model's
 * DismissChanges.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class VideoSettingsUIController : ASubSettingsUIController
    {
        private readonly IVideoSettingsViewModel mVideoSettingsViewModel;
        private OptionsLeftRightPanelView mResolutionView;
        private OptionsLeftRightPanelView mWindowModeView;
        private OptionsLeftRightPanelView mXboxResolutionView;
        private OptionsLeftRightPanelView mLockMouseToWindowView;
        private OptionsLeftRightPanelView mEnableVSyncView;
        private OptionsSliderPanelView mGammaCorrectionView;
        private GammaCorrectionSceneView mGammaCorrectionSceneView;


        public VideoSettingsUIController(OptionsDetailsPanelView view, IUnityUIManager uiManager, IInputManager inputManager, IVideoSettingsViewModel videoSettingsViewModel, IPlatform platform, Action backAction = null) : base(uiManager, inputManager, view, videoSettingsViewModel, platform, backAction)
        {
            mVideoSettingsViewModel = videoSettingsViewModel;
            Init();
            BindingRepository.Initialize();
        }

        /// <summary>
        /// The view model applies first. The page is left right away only when no confirm-or-cancel
        /// dialog input map is active. For the resolution prompt, ConfirmApply runs the back action
        /// after the user confirms.
        /// </summary>
        protected override void Apply()
        {
            mViewModel.Apply(true);
            if (!mInputManager.IsInputMapActive(RENSAREN.UnityCommons.Input.InputMaps.InputMaps.ConfirmOrCancelDialog))
            {
                mBackAction?.Invoke();
            }
        }

        private void Init()
        {
            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.Resolution.ValidPlatforms, mVideoSettingsViewModel.Settings.Resolution.ValidHardwareversion))
            {
                mResolutionView = CreateLeftRightPanel(
                    mVideoSettingsViewModel.Settings.Resolution.NameLocaId,
                    mVideoSettingsViewModel.Settings.Resolution.TooltipLocaId,
                    mVideoSettingsViewModel.SetPreviousResolution,
                    mVideoSettingsViewModel.SetNextResolution);
                BindingRepository.Bind(mVideoSettingsViewModel.Resolution, value =>
                {
                    // Formats the chosen resolution from width, height and refreshRate; for
                    // example 1920, 1080 and 60 give "1920 x 1080 @ 60".
                    mResolutionView.SelectedText.Text = $"{value.width} x {value.height} @ {value.refreshRate}";
                });
            }

            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.XboxResolution.ValidPlatforms, mVideoSettingsViewModel.Settings.XboxResolution.ValidHardwareversion))
            {
                mXboxResolutionView = CreateLeftRightPanel(
                    mVideoSettingsViewModel.Settings.XboxResolution.NameLocaId,
                    mVideoSettingsViewModel.Settings.XboxResolution.TooltipLocaId,
                    mVideoSettingsViewModel.SetPreviousXboxResolution,
                    mVideoSettingsViewModel.SetNextXboxResolution);
                BindingRepository.Bind(mVideoSettingsViewModel.XboxResolution, value =>
                {
                    mXboxResolutionView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.WindowMode.ValidPlatforms, mVideoSettingsViewModel.Settings.WindowMode.ValidHardwareversion))
            {
                mWindowModeView = CreateLeftRightPanel(
                    mVideoSettingsViewModel.Settings.WindowMode.NameLocaId,
                    mVideoSettingsViewModel.Settings.WindowMode.TooltipLocaId,
                    mVideoSettingsViewModel.SetPreviousWindowMode,
                    mVideoSettingsViewModel.SetNextWindowMode);
                BindingRepository.Bind(mVideoSettingsViewModel.WindowMode, value =>
                {
                    mWindowModeView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.LockMouseToWindow.ValidPlatforms, mVideoSettingsViewModel.Settings.LockMouseToWindow.ValidHardwareversion))
            {
                mLockMouseToWindowView = CreateLeftRightPanel(
                    mVideoSettingsViewModel.Settings.LockMouseToWindow.NameLocaId,
                    mVideoSettingsViewModel.Settings.LockMouseToWindow.TooltipLocaId,
                    mVideoSettingsViewModel.SetPreviousLockMouseMode,
                    mVideoSettingsViewModel.SetNextLockMouseMode);
                BindingRepository.Bind(mVideoSettingsViewModel.LockMouseToWindow, value =>
                {
                    mLockMouseToWindowView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.EnableVSync.ValidPlatforms, mVideoSettingsViewModel.Settings.EnableVSync.ValidHardwareversion))
            {
                mEnableVSyncView = CreateLeftRightPanel(
                    mVideoSettingsViewModel.Settings.EnableVSync.NameLocaId,
                    mVideoSettingsViewModel.Settings.EnableVSync.TooltipLocaId,
                    mVideoSettingsViewModel.SetPreviousVSyncMode,
                    mVideoSettingsViewModel.SetNextVSyncMode);
                BindingRepository.Bind(mVideoSettingsViewModel.EnableVSync, value =>
                {
                    mEnableVSyncView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mVideoSettingsViewModel.Settings.GammaCorrection.ValidPlatforms, mVideoSettingsViewModel.Settings.GammaCorrection.ValidHardwareversion))
            {
                // The preview scene is created inactive and its camera's depth of field is turned
                // off. It only becomes visible through OnSelectGammaCorrection.
                mGammaCorrectionSceneView = new GammaCorrectionSceneView();
                mGammaCorrectionSceneView.Transform.position = new Vector3(500, 0, 0);
                mGammaCorrectionSceneView.gameObject.SetActive(false);
                mGammaCorrectionSceneView.Camera.GetComponent<IPostProcessingAccess>().EnableDepthOfField(false);

                // The slider starts at the view model's current gamma value. Its change, select
                // and deselect callbacks are the three methods below, along with two texture
                // resource paths.
                mGammaCorrectionView = CreateSliderPanel(mVideoSettingsViewModel.GammaCorrection.Value,
                    mVideoSettingsViewModel.Settings.GammaCorrection.NameLocaId,
                    mVideoSettingsViewModel.Settings.GammaCorrection.TooltipLocaId,
                    "UI/Textures/Menu/Brightness_Off",
                    "UI/Textures/Menu/Brightness_Full",
                    GammaCorrectionChanged,
                    OnSelectGammaCorrection,
                    OnDeselectGammaCorrection);

                // Keeps the slider in step when the gamma value changes in the view model rather
                // than through the slider.
                BindingRepository.Bind(mVideoSettingsViewModel.GammaCorrection, value =>
                {
                    mGammaCorrectionView.Slider.value = value;
                });
            }

            // Rebuilds the page layout at once, after all the optional panels have been added.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.transform as RectTransform);
            // The trigger binding opens a dialog only when ResolutionChanged is true and the
            // platform is not Xbox One. On Xbox One no keep-or-revert prompt appears.
            BindingRepository.Bind(mVideoSettingsViewModel.ResolutionHasChangedTrigger, (hasChanged) =>
            {
                if (mVideoSettingsViewModel.ResolutionChanged && Application.platform != RuntimePlatform.XboxOne)
                {
                    // Confirm maps to ConfirmApply and cancel to DismissChanges, shown on the
                    // Overlay layer; the dialog controller is not stored here.
                    new TimedConfirmOrCancelDialogController(mUIManager, mInputManager, "Settings.Video.KeepResolutionChange", 10f, ConfirmApply, mVideoSettingsViewModel.DismissChanges, PrivivioUILayerId.Overlay);
                }
            });
        }

        /// <summary>
        /// Leaving the slider hides both the tooltip group and the preview scene.
        /// </summary>
        private void OnDeselectGammaCorrection()
        {
            mView.TooltipGroup.gameObject.SetActive(false);
            mGammaCorrectionSceneView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the new value in the view model and sets the preview camera's LUT contribution to
        /// the same value, so the preview matches the slider. It then reuses
        /// OnSelectGammaCorrection so the preview and tooltip are visible whenever the value moves.
        /// </summary>
        private void GammaCorrectionChanged(float value)
        {
            mVideoSettingsViewModel.SetGammaCorrection(value);
            mGammaCorrectionSceneView.Camera.GetComponent<IPostProcessingAccess>().SetLUTContribution(value);
            OnSelectGammaCorrection();
        }

        private void OnSelectGammaCorrection()
        {
            // The preview scene is activated before its camera's target texture is shown in the
            // tooltip image.
            mGammaCorrectionSceneView.gameObject.SetActive(true);

            var renderTexture = mGammaCorrectionSceneView.Camera.targetTexture;
            mView.TooltipGroup.gameObject.SetActive(true);
            mView.TooltipGroup.TooltipImage.gameObject.SetActive(true);
            mView.TooltipGroup.TooltipImage.texture = renderTexture;
        }

        private void ConfirmApply()
        {
            // Confirms the pending changes in the view model, then leaves the page through the
            // back action.
            mVideoSettingsViewModel.ConfirmApply(true);
            mBackAction?.Invoke();
        }

        public override void Dispose()
        {
            base.Dispose();
            // The gamma slider panel exists only when gamma correction was valid for the platform,
            // so its object is destroyed only when it was created.
            if (mGammaCorrectionView != null)
            {
                UnityEngine.Object.Destroy(mGammaCorrectionView.gameObject);
            }
        }
    }
}
