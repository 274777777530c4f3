/*
 * Declares a tab panel. SetData gives it a name, a press callback, its index and an observable
 * change flag, and Toggle exposes the checkbox behind the tab.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutTabPanel
{
	public interface ILoadoutTabPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( string name, Action onButtonDown, int panelIndex, IObservableValue<bool> itemChange);
		ILogicCheckbox Toggle { get; }
	}
}
