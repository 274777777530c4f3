/*
 * Drives the meta UI settings button and the quit flow behind it. The constructor maps logic
 * elements to prefab paths. SetData wires the button to the settings scene and routes its quit
 * button into a confirmation dialog. SetLevelUpData sets the panel up for a level-up context
 * instead: the button stays disabled, and hiding waits for the level-up title panel. While the
 * quit dialog is open, the user-input history entry for the quit action is disposed; cancelling
 * recreates it.
 */
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsPanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.OkCancelDialogScene;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.SettingsPanel
{
    public class SettingsPanelLogic : AParsedUserInterfaceBase, ISettingsPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private ILogicRoot mLogicRoot;
        private OkCancelDialogSceneLogic mConfirmationDialog;
        private AnimationRepository mAnimations;
        private IUIContext mUiContext;
        private IUserHistoryEntry mOnSettingsMenuQuitButtonEntry;
        /// <summary>
        /// Replaced each time the quit dialog is cancelled, so only the most recent entry is held
        /// here.
        /// </summary>
        private IUserHistoryEntry mOnQuitConfirmationEntry;

        public ILogicPanel SettingsPanel { get; private set; }
        public ILogicButton SettingsButton { get; private set; }
        public ILogicSprite SettingsHover { get; private set; }

        public SettingsPanelLogic(AssetBundle source)
            : base(@"UserInterface/MetaUI/Panels/SettingsPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The panel has no parent. The button and the hover sprite are both registered as its
            // direct children and in LogicElementList, even though the hover sprite's path lies
            // under the button.
            SettingsPanel = new LogicPanel(null, @"/SettingsPanel/SettingsPanel");
            Panel = SettingsPanel;

            SettingsButton = new LogicButton(SettingsPanel, @"/SettingsPanel/ScaleGroup/SettingsButton");
            LogicElementList.Add(SettingsButton);
            SettingsPanel.Children.Add(SettingsButton);
            SettingsHover = new LogicSprite(SettingsPanel, @"/SettingsPanel/ScaleGroup/SettingsButton/SettingsHover");
            LogicElementList.Add(SettingsHover);
            SettingsPanel.Children.Add(SettingsHover);
        }

        public override void Dispose()
        {
            // The dialog is hidden and disposed before the bindings and the base class, so an open
            // quit dialog does not outlive the panel.
            DisposeConfirmationDialog();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        #region ISettingsPanel

        public void SetData(ISettingsScene settingsScene, ILogicRoot logicRoot, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mLogicRoot = logicRoot;

            // The settings scene's quit button now opens the confirmation dialog below instead of
            // quitting straight away.
            settingsScene.ViewModel.DoOnQuitButton = OnQuitButtonClick;

            // This entry calls the quit routine directly, with no dialog, and its condition always
            // returns true.
            mOnQuitConfirmationEntry = uiContext.UserInputHistory.CreateEntry(OnOkButtonClicked, () => true, "OnQuitConfirmationEntry");
            QueueQuitButtonEntry();

            // Inverts the dialog's visibility: while the settings dialog is visible (true), the
            // button is disabled (false), and it is enabled again once the dialog hides.
            mBindings.Bind(settingsScene.SettingsDialogPanel.ObservableIsVisible, SettingsButton.Enabled(), b => !b);
            mBindings.Click(SettingsButton, settingsScene.Show);
            mBindings.Initialize();
        }

        private void QueueQuitButtonEntry()
        {
            mOnSettingsMenuQuitButtonEntry = mUiContext.UserInputHistory.CreateEntry(OnQuitButtonClick, () => true, "OnSettingsMenuQuitButton");
        }

        public void SetLevelUpData(ILevelUpTitlePanel panel, Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);

            // In this context the button gets no bindings, so it remains disabled for the panel's
            // lifetime.
            SettingsButton.IsEnabled = false;

            // When this panel is told to hide, the chain waits until the level-up title panel is
            // hidden and only then calls HideFinished.
            mAnimations.OnHide(this)
                .WaitForHidden(panel)
                .Do(HideFinished);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        #endregion

        private void OnQuitButtonClick()
        {
            // The quit entry is disposed while the dialog is open. Cancel creates a fresh one,
            // while OK leaves the application without recreating it.
            mOnSettingsMenuQuitButtonEntry.Dispose();

            // Any earlier dialog is torn down first, so repeated quit clicks do not stack two
            // dialogs.
            DisposeConfirmationDialog();

            var vm = new OkCancelDialogViewModel(
                Translate("QuitDialogue_Title"),
                Translate("QuitDialogue_Text"),
                Translate("QuitDialogue_Yes"),
                Translate("QuitDialogue_No"),
                OnOkButtonClicked,
                OnCancelButtonClicked);

            mConfirmationDialog = new OkCancelDialogSceneLogic(mLogicRoot);
            mConfirmationDialog.SetData(vm, () => { }, mUiContext);
            mConfirmationDialog.Show();
        }

        private static string Translate(string term)
        {
            // Resolves a localization term to display text through the shared LocalizationManager
            // instance.
            return LocalizationManager.Instance.TranslateText(term);
        }

        private void OnCancelButtonClicked()
        {
            QueueQuitButtonEntry();
            DisposeConfirmationDialog();
        }

        private void DisposeConfirmationDialog()
        {
            // The null check lets Dispose, cancel and a new quit click call this whether or not a
            // dialog exists. Clearing the field afterwards turns a second call into a no-op.
            if (mConfirmationDialog != null)
            {
                mConfirmationDialog.Hide();
                mConfirmationDialog.Dispose();
                mConfirmationDialog = null;
            }
        }

        private void OnOkButtonClicked()
        {
            // Web player builds ask the hosting page to run its reload function instead of
            // quitting. In the editor quitting is not possible, so only a warning is logged.
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
                Application.ExternalCall("reload");
            else if (Application.isEditor)
                Logger.Warning("Restarting or quitting application not possible in editor mode!");
            else
                Application.Quit();
        }
    }
}
