/*
 * Sets up the login and registration scene: it builds one centre anchor, attaches the error
 * window, loading window, login form and registration form to it, and switches which of them is
 * visible. Showing the scene hides every panel, and SetData then shows the login form and gives
 * both forms the account-system connection and their result handlers. Each handler's start,
 * failure and success callbacks swap a form for the loading window and back, and the two forms'
 * request events switch between login and registration.
 */
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterErrorWindow;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterLoadingWindow;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene;
using RENSAREN.Client.Interfaces.UserInterface.LoginForm;
using RENSAREN.Client.Interfaces.UserInterface.RegisterForm;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Logging;
using System.Collections.Generic;
using RENSAREN.Client.UserInterface.LoginAndRegisterErrorWindow;
using RENSAREN.Client.UserInterface.LoginAndRegisterLoadingWindow;
using RENSAREN.Client.UserInterface.LoginForm;
using RENSAREN.Client.UserInterface.RegisterForm;

namespace RENSAREN.Client.UserInterface.LoginAndRegistrationScene
{
	[IgnoreForCoverage]
	public class LoginAndRegistrationSceneLogic : ABaseUserInterfaceScene, ILoginAndRegistrationScene
	{

		/// <summary>
		/// Created in InitializeLogic and passed to the forms only in SetData, so SetData must run
		/// after construction.
		/// </summary>
		IGuiInputResultHandler mRegistrationHandler;
		IGuiInputResultHandler mLoginHandler;
		/// <summary>
		/// Stays null until SetErrorWindow is called; both failure callbacks then skip the error
		/// message but still restore the form.
		/// </summary>
		IErrorView mErrorView;

		/// <summary>
		/// Anchor to place main menu on.
		/// </summary>
		public IAnchorWrapper Center0 { get; private set; }

		/// <summary>
		/// Error window
		/// </summary>
		public ILoginAndRegisterErrorWindow ErrorWindow { get; private set; }

		/// <summary>
		/// Loading window.
		/// </summary>
		public ILoginAndRegisterLoadingWindow LoadingWindow { get; private set; }

		/// <summary>
		/// LoginForm
		/// </summary>
		public ILoginForm LoginForm { get; private set; }

		/// <summary>
		/// Registration form.
		/// </summary>
		public IRegisterForm RegisterForm { get; private set; }

		/// <summary>
		/// Every panel the scene owns, all attached to Center0.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return ErrorWindow;
				yield return LoadingWindow;
				yield return LoginForm;
				yield return RegisterForm;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors 
		{
			get
			{
				yield return Center0;
			}
		}
		
		/// <summary>
		/// Builds the scene with the default logic for each panel, each created with a null
		/// argument.
		/// </summary>
		public LoginAndRegistrationSceneLogic(ILogicRoot logicRoot) : this(logicRoot,
			new LoginAndRegisterErrorWindowLogic(null), 
			new LoginAndRegisterLoadingWindowLogic(null), new LoginFormLogic (null), new RegisterFormLogic (null))
		{		
		}

		/// <summary>
		/// The panels are assigned and attached one by one, each getting its own z position after
		/// attachment; the error and loading windows get distinct small negative values and the
		/// forms get zero.
		/// </summary>
		public LoginAndRegistrationSceneLogic(ILogicRoot logicRoot, ILoginAndRegisterErrorWindow errorwindow, ILoginAndRegisterLoadingWindow loadingwindow, ILoginForm loginform, IRegisterForm registerform) : base (logicRoot)
		{
			Center0 =  logicRoot.CreateAnchor("Center0", UIAnchor.Side.Center, 
				new UnityEngine.Vector2(0f, 0f), 
				UnityEngine.Vector2.zero);
				ErrorWindow = errorwindow;
				logicRoot.AttachPanelToAnchor(ErrorWindow, Center0);
				ErrorWindow.Position = new UnityEngine.Vector3(ErrorWindow.Position.x, ErrorWindow.Position.y, -0.03655614f);
				LoadingWindow = loadingwindow;
				logicRoot.AttachPanelToAnchor(LoadingWindow, Center0);
				LoadingWindow.Position = new UnityEngine.Vector3(LoadingWindow.Position.x, LoadingWindow.Position.y, -0.03655601f);
				LoginForm = loginform;
				logicRoot.AttachPanelToAnchor(LoginForm, Center0);
				LoginForm.Position = new UnityEngine.Vector3(LoginForm.Position.x, LoginForm.Position.y, 0f);
				RegisterForm = registerform;
				logicRoot.AttachPanelToAnchor(RegisterForm, Center0);
				RegisterForm.Position = new UnityEngine.Vector3(RegisterForm.Position.x, RegisterForm.Position.y, 0f);
			// Must come after the panel assignments, because it subscribes to events on LoginForm
			// and RegisterForm.
			InitializeLogic ();
		}

		void InitializeLogic ()
		{
			LoginForm.OnRequestToRegister += ShowRegisterWindow;
			RegisterForm.OnRequestToLogin += ShowLoginWindow;
			// Each handler gets a success callback, a failure callback taking a message, and a
			// start callback, in that order.
			mRegistrationHandler = new GuiInputResultHandler (OnRegistration, OnFailedRegistration, OnRegistrationStarted);
			mLoginHandler = new GuiInputResultHandler (OnLogin, OnLoginFailed, OnLoginStarted);
		}

		void OnRegistrationStarted()
		{
			RegisterForm.Hide ();
			LoadingWindow.Register ();
		}

		void OnLoginStarted()
		{
			LoginForm.Hide ();
			LoadingWindow.Login ();
		}


		public void SetErrorWindow(IErrorView errorView)
		{
			mErrorView = errorView;
		}

		/// <summary>
		/// Hides the loading window and shows the login form again, so the user can retry; the raw
		/// error message goes through LocalizationHelper to build the text shown.
		/// </summary>
		void OnLoginFailed (string errorMessage)
		{
			Logger.Error ("Login failed. Message: {0}", errorMessage);

			if (mErrorView != null)
				mErrorView.ShowErrorMessage (LocalizationHelper.GetLoginWithCredentialsErrorMessage(errorMessage), delegate() {
				});

			LoadingWindow.Hide ();
			LoginForm.Show ();
		}

		/// <summary>
		/// Unlike login failure, shows a fixed translated message and drops the server message,
		/// which is only logged.
		/// </summary>
		void OnFailedRegistration (string errorMessage)
		{
			Logger.Error ("Registration failed. Message: {0}", errorMessage);

			if (mErrorView != null)
				mErrorView.ShowErrorMessage (LocalizationManager.Instance.TranslateText("OkDialogue_RegistrationFailedMessage"), delegate() {
				});

			LoadingWindow.Hide ();
			RegisterForm.Show ();
		}

		void OnRegistration ()
		{
		}

		/// <summary>
		/// Leaves the loading window visible and switches it to game loading.
		/// </summary>
		void OnLogin()
		{
			// load game here
			LoadingWindow.LoadGame();
		}

		void ShowRegisterWindow ()
		{
			LoginForm.Hide ();
			RegisterForm.Show ();
		}

		void ShowLoginWindow()
		{
			RegisterForm.Hide ();
			LoginForm.Show ();
		}

		/// <summary>
		/// Hides all modal windows
		/// </summary>
		void ResetPanelVisibility ()
		{
			LoginForm.Hide ();
			RegisterForm.Hide ();
			LoadingWindow.Hide ();
			ErrorWindow.Hide ();
		}

		/// <summary>
		/// base.Show runs first and then every panel is hidden, so nothing is visible until SetData
		/// shows the login form.
		/// </summary>
		public override void Show ()
		{
			base.Show ();
			ResetPanelVisibility ();
		}

		/// <summary>
		/// The registration form gets the login handler as well as its own.
		/// </summary>
		public void SetData (IAccountSystemCommunication accountSystemCommunication, bool showFacebookButton)
		{
			LoginForm.Show ();
			LoginForm.SetData (accountSystemCommunication, mLoginHandler, showFacebookButton);
			RegisterForm.SetData (accountSystemCommunication, mRegistrationHandler, mLoginHandler);
		}

	}
}
