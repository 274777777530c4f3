/*
 * Declares a window with three parameterless actions. Its base interfaces are named in full
 * instead of being imported with usings.
 */
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterLoadingWindow
{
	public interface ILoginAndRegisterLoadingWindow : Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.IValidProvider, IDisposable
	{
		void LoadGame();
		void Login();
		void Register();
	}
}
