/*
 * Builds the logic layer for a registration form from a prefab in an asset bundle, wrapping each
 * named child element and wiring its two buttons. The constructor creates the element wrappers,
 * and InitializeLogicClass subscribes the click handlers. SetData must supply the account
 * communication object and both result handlers before the register button is clicked, because
 * OnClickRegister uses all three. Registering chains a login attempt onto the register request and
 * reports progress and outcome to the two handlers. Cancel only forwards to subscribers of
 * OnRequestToLogin.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.RegisterForm;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.RegisterForm
{
    public class RegisterFormLogic : AParsedUserInterfaceBase, IRegisterForm
    {
        /// <summary>
        /// Null until SetData runs; OnClickRegister calls Register and Login through it.
        /// </summary>
        private IAccountSystemCommunication mAccountSystemCommunication;
        /// <summary>
        /// Backing delegate for the OnRequestToLogin event, invoked directly when cancel is
        /// clicked.
        /// </summary>
        private Action mOnRequestToLoginDelegate;
        /// <summary>
        /// Gets the registration outcome: started, success or the error message on failure.
        /// </summary>
        private IGuiInputResultHandler mRegistrationHandler;
        /// <summary>
        /// Gets the outcome of the automatic login that follows a registration.
        /// </summary>
        private IGuiInputResultHandler mLoginHandler;
        public ILogicPanel RegisterForm { get; private set; }
        public ILogicSprite Background { get; private set; }
        public ILogicLabel TitleLabel { get; private set; }
        public ILogicImageButton CancelButton { get; private set; }
        public ILogicImageButton RegisterButton { get; private set; }
        public ILogicInput EmailInput { get; private set; }
        public ILogicLabel UserNameLabel { get; private set; }
        public ILogicInput UserNameInput { get; private set; }
        public ILogicInput PasswordInput { get; private set; }
        public ILogicLabel PasswordLabel { get; private set; }
        public ILogicLabel EmailLabel { get; private set; }

        /// <summary>
        /// The prefab path and bundle go to the base class; the element wrappers are built right
        /// away in the constructor.
        /// </summary>
        public RegisterFormLogic(AssetBundle source)
        : base(@"GUI/Prefabs/LoginAndRegistration/RegisterForm", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child wrapper is added both to LogicElementList and to the root panel's
            // Children, so a new element needs both Add calls.
            LogicElementList = new List<ILogicElement>();

            // A null parent marks this as the root; the child paths below all start under
            // "/RegisterForm/".
            RegisterForm = new LogicPanel(null, @"/RegisterForm/RegisterForm");
            // The root goes into the base class's Panel property and is not itself added to
            // LogicElementList.
            Panel = this.RegisterForm;

            Background = new LogicSprite(RegisterForm, "/RegisterForm/Background");
            LogicElementList.Add(this.Background);
            RegisterForm.Children.Add(Background);

            this.TitleLabel = new LogicLabel(RegisterForm, "/RegisterForm/TitleLabel");
            LogicElementList.Add(this.TitleLabel);
            RegisterForm.Children.Add(this.TitleLabel);

            this.CancelButton = new LogicImageButton(RegisterForm, "/RegisterForm/CancelButton");
            LogicElementList.Add(this.CancelButton);
            RegisterForm.Children.Add(this.CancelButton);

            this.RegisterButton = new LogicImageButton(RegisterForm, "/RegisterForm/RegisterButton");
            LogicElementList.Add(this.RegisterButton);
            RegisterForm.Children.Add(this.RegisterButton);

            this.EmailInput = new LogicInput(RegisterForm, "/RegisterForm/EmailInput");
            LogicElementList.Add(this.EmailInput);
            RegisterForm.Children.Add(this.EmailInput);

            this.UserNameLabel = new LogicLabel(RegisterForm, "/RegisterForm/UserNameLabel");
            LogicElementList.Add(this.UserNameLabel);
            RegisterForm.Children.Add(this.UserNameLabel);

            this.UserNameInput = new LogicInput(RegisterForm, "/RegisterForm/UserNameInput");
            LogicElementList.Add(this.UserNameInput);
            RegisterForm.Children.Add(this.UserNameInput);

            this.PasswordInput = new LogicInput(RegisterForm, "/RegisterForm/PasswordInput");
            LogicElementList.Add(this.PasswordInput);
            RegisterForm.Children.Add(this.PasswordInput);

            this.PasswordLabel = new LogicLabel(RegisterForm, "/RegisterForm/PasswordLabel");
            LogicElementList.Add(this.PasswordLabel);
            RegisterForm.Children.Add(this.PasswordLabel);

            this.EmailLabel = new LogicLabel(RegisterForm, "/RegisterForm/EmailLabel");
            LogicElementList.Add(this.EmailLabel);
            RegisterForm.Children.Add(this.EmailLabel);
        }

        /// <summary>
        /// Custom accessors keep subscribers in mOnRequestToLoginDelegate so the cancel handler can
        /// call them.
        /// </summary>
        public event Action OnRequestToLogin
        {
            add { mOnRequestToLoginDelegate += value; }
            remove { mOnRequestToLoginDelegate -= value; }
        }

        /// <summary>
        /// Calling this more than once would attach each click handler again, so one click would
        /// run it repeatedly.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            CancelButton.OnClick += OnClickCancel;
            RegisterButton.OnClick += OnClickRegister;
        }

        private void OnClickRegister(
            ILogicElement logicelement,
            MouseActionEventArgs mouseactioneventargs)
        {
            // The fields are read as they are at click time and passed on without checks.
            var username = UserNameInput.Text;
            var password = PasswordInput.Text;
            var email = EmailInput.Text;
            // Once Register succeeds, Login is started with the email, not the username, as its
            // first argument; its result goes to mLoginHandler. The later Then steps report
            // registration success and then login start. OnError reports the registration error
            // message to mRegistrationHandler.
            mAccountSystemCommunication.Register(username, password, email)
                .Then(
                    p =>
                    mAccountSystemCommunication.Login(email, password)
                                               .Then(
                                                   loginPromise => mLoginHandler.OnSuccessful())
                                               .OnError(
                                                   loginPromise =>
                                                   mLoginHandler.OnFailure(loginPromise.Error.Message)))
                .Then(p => mRegistrationHandler.OnSuccessful())
                .Then(p => mLoginHandler.OnActionStarted())
                .OnError(p => mRegistrationHandler.OnFailure(p.Error.Message));


            // Runs after the promise chain has been set up, outside its callbacks.
            mRegistrationHandler.OnActionStarted();
        }

        private void OnClickCancel(
            ILogicElement logicelement,
            MouseActionEventArgs mouseactioneventargs)
        {
            // The form does not hide or reset itself here; switching to login is up to the
            // subscribers.
            mOnRequestToLoginDelegate.Invoke();
        }

        /// <summary>
        /// Replaces all three dependencies; a later call swaps the handlers for future clicks.
        /// </summary>
        public void SetData(
            IAccountSystemCommunication accountSystemCommunication,
            IGuiInputResultHandler registrationHandler,
            IGuiInputResultHandler loginHandler)
        {
            mLoginHandler = loginHandler;
            mRegistrationHandler = registrationHandler;
            mAccountSystemCommunication = accountSystemCommunication;
        }
    }
}
