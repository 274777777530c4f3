/*
 * Declares a disposable panel that receives a parameterless click callback and a UI context
 * through SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel
{
	public interface ILoadoutBackButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( Action clickAction, IUIContext uiContext );
	}
}
