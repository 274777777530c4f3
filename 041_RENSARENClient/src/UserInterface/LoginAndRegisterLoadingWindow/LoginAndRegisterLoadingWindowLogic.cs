/*
 * Busy window for login, registration and game loading. LoadGame, Login and Register each show the
 * window and fill its title and message with localized text looked up by a fixed key. The
 * constructor maps the prefab's objects to logic elements. The progress wheel is mapped but never
 * changed here. Nothing is wired at initialization, and no method in this class hides the window,
 * so hiding is left to its callers.
 */
using UnityEngine;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;

using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterLoadingWindow;

namespace RENSAREN.Client.UserInterface.LoginAndRegisterLoadingWindow
{
    public class LoginAndRegisterLoadingWindowLogic : AParsedUserInterfaceBase, ILoginAndRegisterLoadingWindow
    {
        private ILogicPanel mLoginAndRegisterLoadingWindow;
        public ILogicPanel LoginAndRegisterLoadingWindow { get { return mLoginAndRegisterLoadingWindow; } private set { mLoginAndRegisterLoadingWindow = value; } }
        
        private ILogicSprite mBackground;
        public ILogicSprite Background { get { return mBackground; } private set { mBackground = value; } }
        
        private ILogicLabel mMessageLabel;
        public ILogicLabel MessageLabel { get { return mMessageLabel; } private set { mMessageLabel = value; } }
        
        private ILogicSprite mProgressWheel;
        public ILogicSprite ProgressWheel { get { return mProgressWheel; } private set { mProgressWheel = value; } }
        
        private ILogicLabel mErrorTitleLabel;
        public ILogicLabel ErrorTitleLabel { get { return mErrorTitleLabel; } private set { mErrorTitleLabel = value; } }


        public LoginAndRegisterLoadingWindowLogic(AssetBundle source)
            : base("GUI/Prefabs/LoginAndRegistration/LoadingWindow", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // As in the error window, the root panel becomes Panel and is not listed. Its four
            // children are listed and registered under it.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            LoginAndRegisterLoadingWindow = new LogicPanel(null, "/LoginAndRegisterLoadingWindow/LoginAndRegisterLoadingWindow");
            Panel = LoginAndRegisterLoadingWindow;

            Background = new LogicSprite(LoginAndRegisterLoadingWindow, "/LoginAndRegisterLoadingWindow/Background");
            LogicElementList.Add(Background);
            LoginAndRegisterLoadingWindow.Children.Add(Background);

            MessageLabel = new LogicLabel(LoginAndRegisterLoadingWindow, "/LoginAndRegisterLoadingWindow/MessageLabel");
            LogicElementList.Add(MessageLabel);
            LoginAndRegisterLoadingWindow.Children.Add(MessageLabel);

            ProgressWheel = new LogicSprite(LoginAndRegisterLoadingWindow, "/LoginAndRegisterLoadingWindow/ProgressWheel");
            LogicElementList.Add(ProgressWheel);
            LoginAndRegisterLoadingWindow.Children.Add(ProgressWheel);

            ErrorTitleLabel = new LogicLabel(LoginAndRegisterLoadingWindow, "/LoginAndRegisterLoadingWindow/ErrorTitleLabel");
            LogicElementList.Add(ErrorTitleLabel);
            LoginAndRegisterLoadingWindow.Children.Add(ErrorTitleLabel);
        }

        /// <summary>
        /// Left empty: there is no button or handler to attach, and the window is not hidden at
        /// start here.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }


        /// <summary>
        /// Show is called before the texts are set, the reverse of the error window. Both labels
        /// are updated in the same call, so the window ends up with a matching title and message.
        /// </summary>
        public void LoadGame()
        {
            Show();
            // ErrorTitleLabel holds the title in every mode, not only for errors. Each mode uses a
            // _Title and a _Message key under one shared prefix.
            ErrorTitleLabel.Text = LocalizationManager.Instance.TranslateText("LoginWindow_Loading_Title");
            MessageLabel.Text = LocalizationManager.Instance.TranslateText("LoginWindow_Loading_Message");
        }

        public void Login()
        {
            Show();
            ErrorTitleLabel.Text = LocalizationManager.Instance.TranslateText("LoginWindow_Login_Title");
            MessageLabel.Text = LocalizationManager.Instance.TranslateText("LoginWindow_Login_Message");
        }

        public void Register()
        {
            Show();
            // The register keys use the RegisterWindow prefix, while loading and login both use
            // LoginWindow.
            ErrorTitleLabel.Text = LocalizationManager.Instance.TranslateText("RegisterWindow_Registrating_Title");
            MessageLabel.Text = LocalizationManager.Instance.TranslateText("RegisterWindow_Registrating_Message");
        }
    }
}
