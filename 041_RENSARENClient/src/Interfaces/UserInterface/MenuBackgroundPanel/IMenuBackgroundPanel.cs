/*
 * Declares a disposable panel whose only setup input is an update dispatcher passed through
 * SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.MenuBackgroundPanel
{
	public interface IMenuBackgroundPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IUpdateDispatcher updateDispatcher );
	}
}
