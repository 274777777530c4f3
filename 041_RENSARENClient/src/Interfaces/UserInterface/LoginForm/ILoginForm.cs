/*
 * Declares a login form configured with account communication, a result handler and a
 * Facebook-button flag. It raises OnRequestToRegister so the owner can switch views.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoginForm
{
	public interface ILoginForm : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IAccountSystemCommunication accountSystemCommunication, IGuiInputResultHandler loginHandler, bool showFacebookButton );
		/// <summary>
		/// A parameterless event, so subscribers learn only that a switch to registration was
		/// requested.
		/// </summary>
		event Action OnRequestToRegister;
	}
}
