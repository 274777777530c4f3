/*
 * Shows one error dialog at a time on the UI logic root, with localized default title and button
 * text, and can end the application when its button is pressed. Each shorter ShowErrorMessage
 * overload fills in the next missing argument, down to the four-argument form. That form disposes
 * any previous dialog, builds a view model and a new dialog logic, shows it, and raises the
 * CurrentlyShown flag. UiContext has to be set before the first message, because each show hands
 * it to the dialog's SetData.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.OkDialogScene;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client
{
    public class ErrorView : IErrorView
    {
        private readonly ILogicRoot mLogicRoot;
        /// <summary>
        /// Only the latest dialog is kept; each new message disposes the old one before it replaces
        /// it.
        /// </summary>
        private OkDialogSceneLogic mErrorDialog;
        /// <summary>
        /// Set true by every show and false only when a dialog is disposed, which happens only at
        /// the start of the next show, so observers see false and then true again.
        /// </summary>
        private readonly ObservableBool mCurrentlyShown;
        private IUIContext uiContext;

        public ErrorView(ILogicRoot logicRoot)
        {
            mLogicRoot = logicRoot;
            mCurrentlyShown = new ObservableBool();
        }

        /// <summary>
        /// Assigned after construction because the UI context is itself built with this view; read
        /// anew at each show.
        /// </summary>
        public IUIContext UiContext
        {
            get { return uiContext; }
            set { uiContext = value; }
        }

        public void ShowErrorMessageAndCloseApplication(string message)
        {
            ShowErrorMessage(message, OnErrorButtonClicked);
        }

        public void ShowErrorMessageAndCloseApplication(string message, string title)
        {
            ShowErrorMessage(message, OnErrorButtonClicked, title);
        }

        public void ShowErrorMessageAndCloseApplication(string message, string title, string button)
        {
            ShowErrorMessage(message, OnErrorButtonClicked, title, button);
        }

        public void ShowErrorMessage(string message, Action onOkButtonClicked)
        {
            ShowErrorMessage(message, onOkButtonClicked, LocalizationManager.Instance.TranslateText("OkDialogue_DefaultErrorTitle"));
        }

        public void ShowErrorMessage(string message, Action onOkButtonClicked, string title)
        {
            ShowErrorMessage(message, onOkButtonClicked, title, LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton"));
        }

        public void ShowErrorMessage(string message, Action onOkButtonClicked, string title, string button)
        {
            DisposeErrorDialog();
            OkDialogViewModel viewModel = new OkDialogViewModel(title, message, button, onOkButtonClicked);
            mErrorDialog = new OkDialogSceneLogic(mLogicRoot);
            mErrorDialog.SetData(viewModel, UiContext);
            mErrorDialog.Show();
            mCurrentlyShown.Value = true;
        }

        public IObservableValue<bool> CurrentlyShown
        {
            get { return mCurrentlyShown; }
        }

        private void DisposeErrorDialog()
        {
            // With no dialog yet, the flag is left untouched.
            if(mErrorDialog == null)
            {
				return;
            }
            mErrorDialog.Dispose();
            mErrorDialog = null;
            mCurrentlyShown.Value = false;
        }

        /// <summary>
        /// In a web player the host page is asked to reload; in the editor only a warning is
        /// logged, since quitting has no effect there; on any other platform the application quits.
        /// </summary>
        private void OnErrorButtonClicked()
        {
            switch(Application.platform)
            {
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                    Application.ExternalCall("reload");
                    break;
                default:
                    if (Application.isEditor)
                    {
                        Logger.Warning("Restarting or quitting application not possible in editor mode!");
                    }
                    else
                    {
                        Application.Quit();
                    }
                    break;
            }
        }
    }
}
