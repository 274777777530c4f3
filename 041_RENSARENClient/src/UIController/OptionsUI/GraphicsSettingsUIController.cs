/*
 * Builds the graphics page of the settings menu on ASubSettingsUIController. Init handles shadow
 * quality, depth of field, anti-aliasing and fast anti-aliasing quality. For each option whose
 * settings entry is valid for this platform and hardware version, it creates a left/right panel
 * whose arrows call the view model's previous and next methods. It then binds the option's value
 * so the panel shows the translated Loca text of the current choice. An option that is not valid
 * gets no panel, and its field stays null. Every binding that writes to that panel is made inside
 * the same branch, so no binding touches a missing panel.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using System;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class GraphicsSettingsUIController : ASubSettingsUIController
    {
        private readonly IGraphicsSettingsViewModel mGraphicsViewModel;
        private OptionsLeftRightPanelView mShadowQualityView;
        private OptionsLeftRightPanelView mDepthOfFieldView;
        private OptionsLeftRightPanelView mBloomView;
        private OptionsLeftRightPanelView mAntiAliasingView;
        private OptionsLeftRightPanelView mFastAntiAliasingQualityView;

        public GraphicsSettingsUIController(OptionsDetailsPanelView view, IUnityUIManager uiManager, IInputManager inputManager, IGraphicsSettingsViewModel viewModel, IPlatform platform, Action backAction = null) : base(uiManager, inputManager, view, viewModel, platform, backAction)
        {
            // Assigned before Init, because Init reads the view model for every option.
            mGraphicsViewModel = viewModel;
            Init();
            // Runs after Init, once every Bind call for the page has been registered.
            BindingRepository.Initialize();
        }

        private void Init()
        {
            if (IsValidForPlatform(mGraphicsViewModel.Settings.ShadowQuality.ValidPlatforms, mGraphicsViewModel.Settings.ShadowQuality.ValidHardwareversion))
            {
                mShadowQualityView = CreateLeftRightPanel(
                    mGraphicsViewModel.Settings.ShadowQuality.NameLocaId,
                    mGraphicsViewModel.Settings.ShadowQuality.TooltipLocaId,
                    mGraphicsViewModel.PreviousShadowQualityLevel,
                    mGraphicsViewModel.NextShadowQualityLevel);
                // The lambda writes into the panel created just above, which is non-null whenever
                // this binding exists.
                BindingRepository.Bind(mGraphicsViewModel.ShadowQuality, value =>
                {
                    mShadowQualityView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mGraphicsViewModel.Settings.EnableDepthOfField.ValidPlatforms, mGraphicsViewModel.Settings.EnableDepthOfField.ValidHardwareversion))
            {
                mDepthOfFieldView = CreateLeftRightPanel(
                    mGraphicsViewModel.Settings.EnableDepthOfField.NameLocaId,
                    mGraphicsViewModel.Settings.EnableDepthOfField.TooltipLocaId,
                    mGraphicsViewModel.PreviousDephtOfFieldMode,
                    mGraphicsViewModel.NextDephtOfFieldMode);
                BindingRepository.Bind(mGraphicsViewModel.DepthOfField, value =>
                {
                    mDepthOfFieldView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mGraphicsViewModel.Settings.AntiAliasing.ValidPlatforms, mGraphicsViewModel.Settings.AntiAliasing.ValidHardwareversion))
            {
                mAntiAliasingView = CreateLeftRightPanel(
                    mGraphicsViewModel.Settings.AntiAliasing.NameLocaId,
                    mGraphicsViewModel.Settings.AntiAliasing.TooltipLocaId,
                    mGraphicsViewModel.PreviousAntiAliasingMethod,
                    mGraphicsViewModel.NextAntAliasingMethod);
                BindingRepository.Bind(mGraphicsViewModel.AntiAliasingMethod, value =>
                {
                    mAntiAliasingView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
            }

            if (IsValidForPlatform(mGraphicsViewModel.Settings.FastAntiAliasingQuality.ValidPlatforms, mGraphicsViewModel.Settings.FastAntiAliasingQuality.ValidHardwareversion))
            {
                mFastAntiAliasingQualityView = CreateLeftRightPanel(
                    mGraphicsViewModel.Settings.FastAntiAliasingQuality.NameLocaId,
                    mGraphicsViewModel.Settings.FastAntiAliasingQuality.TooltipLocaId,
                    mGraphicsViewModel.PreviousFastAntiAliasingQualityLevel,
                    mGraphicsViewModel.NextFastAntAliasingQualityLevel);
                BindingRepository.Bind(mGraphicsViewModel.FastAntiAliasingQuality, value =>
                {
                    mFastAntiAliasingQualityView.SelectedText.Text = $"{LocalizationManager.Translate(value.Loca)}";
                });
                // A second binding on the anti-aliasing method shows the fast quality row only
                // while the method's Type is Fast. Picking any other method hides the row. This
                // binding is made whenever fast quality is valid, even if the anti-aliasing panel
                // itself was not created.
                BindingRepository.Bind(mGraphicsViewModel.AntiAliasingMethod,
                    value =>
                    {
                        mFastAntiAliasingQualityView.gameObject.SetActive(value.Type == AntiAliasingDefinition.DefinitionType.Fast);
                    });
            }
        }
    }
}
