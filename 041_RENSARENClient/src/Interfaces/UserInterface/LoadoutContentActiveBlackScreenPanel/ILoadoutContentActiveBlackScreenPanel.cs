/*
 * Declares a disposable panel that observes the shared selected-content variable and is given the
 * loadout's active and info panels.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActiveBlackScreenPanel
{
	public interface ILoadoutContentActiveBlackScreenPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// Both sibling panels are typed only as IUserInterfaceBase, so this panel depends on no
		/// specific sibling interface.
		/// </summary>
		void SetData( IObservableVariable<IContentViewModel> selectedContent, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext );
	}
}
