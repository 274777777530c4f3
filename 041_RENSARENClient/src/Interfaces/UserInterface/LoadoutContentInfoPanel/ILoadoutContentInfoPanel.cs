/*
 * Declares an info panel that SetData overloads fill per content kind. Shell, character, ship and
 * package views take only their view model. Only the selected-content overload and the mission
 * overload also receive an IUIContext.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel
{
	public interface ILoadoutContentInfoPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IShellContentViewModel shell );
		void SetData( ICharacterContentViewModel character );
		/// <summary>
		/// This overload links the panel to the shared selected-content variable and to the active
		/// panel, which is typed only as IUserInterfaceBase.
		/// </summary>
		void SetData( IObservableVariable<IContentViewModel> selectedContent, IUserInterfaceBase loadoutContentActivePanel, IUIContext uiContext );
		void SetData( IShipContentViewModel ship );
		void SetData( IShellPackageContentViewModel package );
		/// <summary>
		/// showSkillDescriptions is a concrete ObservableBool, not one of the interface-typed
		/// observables the other overloads use.
		/// </summary>
		void SetData( IMissionViewModel missionViewModel, ObservableBool showSkillDescriptions, IUIContext uiContext );
	}
}
