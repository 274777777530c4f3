/*
 * Declares a scene that gets account communication and a Facebook-button flag through SetData, and
 * an error view through a separate call.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene
{
	public interface ILoginAndRegistrationScene : IUserInterfaceScene, IDisposable
	{
		void SetData( IAccountSystemCommunication accountSystemCommunication, bool showFacebookButton );
		void SetErrorWindow( IErrorView errorView );
	}
}
