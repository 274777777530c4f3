/*
 * Builds the login form from a prefab inside an asset bundle and wraps each of its widgets in a
 * logic element under one panel. It wires the three buttons to handlers and pre-fills the user
 * name remembered from the last login attempt. On login, it sends the entered credentials to the
 * account system and reports start, success or failure to a result handler. SetData supplies the
 * account system and the handler, so it must run before the login or Facebook button is clicked.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.LoginForm;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.LoginForm
{
    public class LoginFormLogic :
        AParsedUserInterfaceBase,
        ILoginForm
    {
        public ILogicPanel LoginForm{ 
            get;
            private set;
        }
        public ILogicSprite Background{ 
            get;
            private set;
        } 
        public ILogicLabel TitleLabel{ 
            get;
            private set;
        } 
        public ILogicImageButton LoginButton{ 
            get;
            private set;
        } 
        public ILogicImageButton RequestRegisterButton{ 
            get;
            private set;
        } 
        public ILogicLabel UserNameLabel{ 
            get;
            private set;
        } 
        public ILogicInput UserNameInput{ 
            get;
            private set;
        } 
        public ILogicInput PasswordInput{ 
            get;
            private set;
        } 
        public ILogicLabel PasswordLabel{ 
            get;
            private set;
        } 
        public ILogicImageButton FacebookButton{ 
            get;
            private set;
        } 


        /// <summary>
        /// Passes the prefab path and the bundle to the base class, then creates the logic
        /// wrappers, so every element property is set once construction finishes.
        /// </summary>
        public LoginFormLogic(AssetBundle source) : base("GUI/Prefabs/LoginAndRegistration/LoginForm", source)
		{
            CreateLogicInstances();
        }
        
        private void CreateLogicInstances()
        {
            // Each widget below follows three steps: create it with LoginForm as its parent and
            // its prefab path, add it to LogicElementList, and add it to LoginForm.Children. A new
            // widget needs all three steps.
            LogicElementList = new List<ILogicElement>();
            
            // The root panel has no parent and is kept out of LogicElementList. It is exposed
            // through the base Panel property instead.
            LoginForm = new LogicPanel(null, "/LoginForm/LoginForm");
            Panel = LoginForm;

            Background = new LogicSprite(LoginForm, "/LoginForm/Background");
			LogicElementList.Add(Background);
			LoginForm.Children.Add(Background);
			
            TitleLabel = new LogicLabel(LoginForm, "/LoginForm/TitleLabel");
			LogicElementList.Add(TitleLabel);
			LoginForm.Children.Add(TitleLabel);
			
            LoginButton = new LogicImageButton(LoginForm, "/LoginForm/LoginButton");
			LogicElementList.Add(LoginButton);
			LoginForm.Children.Add(LoginButton);
			
            RequestRegisterButton = new LogicImageButton(LoginForm, "/LoginForm/RequestRegisterButton");
			LogicElementList.Add(RequestRegisterButton);
			LoginForm.Children.Add(RequestRegisterButton);
			
            UserNameLabel = new LogicLabel(LoginForm, "/LoginForm/UserNameLabel");
			LogicElementList.Add(UserNameLabel);
			LoginForm.Children.Add(UserNameLabel);
			
            UserNameInput = new LogicInput(LoginForm, "/LoginForm/UserNameInput");
			LogicElementList.Add(UserNameInput);
			LoginForm.Children.Add(UserNameInput);
			
            PasswordInput = new LogicInput(LoginForm, "/LoginForm/PasswordInput");
			LogicElementList.Add(PasswordInput);
			LoginForm.Children.Add(PasswordInput);
			
            PasswordLabel = new LogicLabel(LoginForm, "/LoginForm/PasswordLabel");
			LogicElementList.Add(PasswordLabel);
			LoginForm.Children.Add(PasswordLabel);
			
            FacebookButton = new LogicImageButton(LoginForm, "/LoginForm/FacebookButton");
			LogicElementList.Add(FacebookButton);
			LoginForm.Children.Add(FacebookButton);
			

        }
        
        /// <summary>
        /// Combined with Application.platform to form the PlayerPrefs key, so each platform keeps
        /// its own saved name, e.g. "WindowsPlayer" + "UserName" gives "WindowsPlayerUserName".
        /// </summary>
        private const string USERNAME_KEY = "UserName";

        #region IAccountForm Members

        private IAccountSystemCommunication mAccountSystemCommunication;
        private Action mOnRequestToRegisterDelegate;

        #endregion


        /// <summary>
        /// Custom accessors keep subscribers in mOnRequestToRegisterDelegate, which OnRegisterClick
        /// invokes directly.
        /// </summary>
        public event Action OnRequestToRegister
        {
            add
            {
                mOnRequestToRegisterDelegate += value;
            }
            remove
            {
                mOnRequestToRegisterDelegate -= value;
            }
        }

        protected override void InitializeLogicClass()
        {
            LoginButton.OnClick += OnLoginClick;
            RequestRegisterButton.OnClick += OnRegisterClick;
            FacebookButton.OnClick += OnFacebookClick;

            // PlayerPrefs.GetString returns an empty string when no name has been saved yet, so
            // the field starts blank on first use.
            UserNameInput.Text = PlayerPrefs.GetString(Application.platform + USERNAME_KEY);
        }

        #region LogicLayer

        private void OnRegisterClick(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            mOnRequestToRegisterDelegate();
        }

        private void OnLoginClick(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            var username = UserNameInput.Text;
            var password = PasswordInput.Text;
            // Login returns a promise. Success calls the handler's OnSuccessful, and an error
            // passes only the error's message text to OnFailure.
            mAccountSystemCommunication.Login(username, password).Then((p) =>
                                                                        mLoginHandler.OnSuccessful()
                ).OnError((p) => mLoginHandler.OnFailure(p.Error.Message));

            // Runs right after the request is issued, without waiting for the promise to settle.
            mLoginHandler.OnActionStarted();

            // The name is saved whatever the outcome of the login, so even a failed attempt
            // pre-fills the field the next time the form initializes.
            PlayerPrefs.SetString(Application.platform + USERNAME_KEY, username);
        }

        private void OnFacebookClick(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            // Unlike the password login, the Facebook login does not report to mLoginHandler.
            mAccountSystemCommunication.LoginWithFacebook();
        }

        private IGuiInputResultHandler mLoginHandler;

        
        #endregion
        
        #region MicroAPI

        /// <summary>
        /// Stores the collaborators that the click handlers use and shows or hides the Facebook
        /// button. It can be called again to swap them.
        /// </summary>
        public void SetData(IAccountSystemCommunication accountSystemCommunication, IGuiInputResultHandler loginHandler, bool showFacebookButton)
        {
            mLoginHandler = loginHandler;
            mAccountSystemCommunication = accountSystemCommunication;

            FacebookButton.Visible = showFacebookButton;
        }

        #endregion
    }
}
