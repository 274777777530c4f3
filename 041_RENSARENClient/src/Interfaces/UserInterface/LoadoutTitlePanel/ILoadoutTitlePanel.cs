/*
 * Declares a disposable panel that takes a label through SetData and a current/max pair through
 * ShowCount.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutTitlePanel
{
	public interface ILoadoutTitlePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( string loadoutLabel );
		void ShowCount( int current, int max );
	}
}
