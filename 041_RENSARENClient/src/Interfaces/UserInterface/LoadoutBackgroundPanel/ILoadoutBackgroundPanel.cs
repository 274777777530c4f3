/*
 * Declares a disposable panel whose only setup input through SetData is the shared IUIContext.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutBackgroundPanel
{
	public interface ILoadoutBackgroundPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IUIContext uiContext );
	}
}
