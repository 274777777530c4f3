/*
 * Error popup for login and registration. ShowErrorMessage puts the given text into the error
 * label and shows the window, and the OK button hides it again. InitializeLogicClass attaches that
 * handler and hides the window, so it stays out of view until the first error.
 */
using UnityEngine;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterErrorWindow;

namespace RENSAREN.Client.UserInterface.LoginAndRegisterErrorWindow
{
    public class LoginAndRegisterErrorWindowLogic : AParsedUserInterfaceBase, ILoginAndRegisterErrorWindow
    {
        private ILogicPanel mLoginAndRegisterErrorWindow;
        public ILogicPanel LoginAndRegisterErrorWindow { get { return mLoginAndRegisterErrorWindow; } private set { mLoginAndRegisterErrorWindow = value; } }
        
        private ILogicSprite mBackground;
        public ILogicSprite Background { get { return mBackground; } private set { mBackground = value; } }
        
        private ILogicLabel mErrorLabel;
        public ILogicLabel ErrorLabel { get { return mErrorLabel; } private set { mErrorLabel = value; } }
        
        private ILogicLabel mErrorTitleLabel;
        public ILogicLabel ErrorTitleLabel { get { return mErrorTitleLabel; } private set { mErrorTitleLabel = value; } }
        
        private ILogicImageButton mOkButton;
        public ILogicImageButton OkButton { get { return mOkButton; } private set { mOkButton = value; } }


        public LoginAndRegisterErrorWindowLogic(AssetBundle source)
            : base("GUI/Prefabs/LoginAndRegistration/ErrorWindow", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The root panel is assigned to Panel rather than added to LogicElementList. Only its
            // four children are listed, and each is also registered as a child of that panel.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            LoginAndRegisterErrorWindow = new LogicPanel(null, "/LoginAndRegisterErrorWindow/LoginAndRegisterErrorWindow");
            Panel = LoginAndRegisterErrorWindow;

            Background = new LogicSprite(LoginAndRegisterErrorWindow, "/LoginAndRegisterErrorWindow/Background");
            LogicElementList.Add(Background);
            LoginAndRegisterErrorWindow.Children.Add(Background);

            ErrorLabel = new LogicLabel(LoginAndRegisterErrorWindow, "/LoginAndRegisterErrorWindow/ErrorLabel");
            LogicElementList.Add(ErrorLabel);
            LoginAndRegisterErrorWindow.Children.Add(ErrorLabel);

            ErrorTitleLabel = new LogicLabel(LoginAndRegisterErrorWindow, "/LoginAndRegisterErrorWindow/ErrorTitleLabel");
            LogicElementList.Add(ErrorTitleLabel);
            LoginAndRegisterErrorWindow.Children.Add(ErrorTitleLabel);

            OkButton = new LogicImageButton(LoginAndRegisterErrorWindow, "/LoginAndRegisterErrorWindow/OkButton");
            LogicElementList.Add(OkButton);
            LoginAndRegisterErrorWindow.Children.Add(OkButton);
        }

        protected override void InitializeLogicClass()
        {
            OkButton.OnClick += OnOkButtonClicked;
            // Hiding here makes the window start invisible; within this class, only
            // ShowErrorMessage shows it.
            Hide();
        }

        /// <summary>
        /// Dismissing only hides the window; the message stays in the label until the next
        /// ShowErrorMessage overwrites it.
        /// </summary>
        private void OnOkButtonClicked(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            Hide();
        }

        /// <summary>
        /// Only the message label changes, since this class never sets the title label. The text is
        /// set before Show, so the window does not appear with the previous message.
        /// </summary>
        public void ShowErrorMessage(string errorMessage)
        {
            ErrorLabel.Text = errorMessage;
            Show();
        }
    }
}
