/*
 * Declares a disposable window that is given its error text by ShowErrorMessage rather than by
 * SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterErrorWindow
{
	public interface ILoginAndRegisterErrorWindow : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void ShowErrorMessage( string errorMessage );
	}
}
