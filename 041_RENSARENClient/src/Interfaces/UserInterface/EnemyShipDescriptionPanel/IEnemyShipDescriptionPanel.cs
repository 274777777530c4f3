/*
 * Declares an enemy ship description panel contract. SetData receives an observable visibility
 * flag, the ship view model wrapped as an observable value, a logic element passed as the button,
 * and UI configuration.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.EnemyShipDescriptionPanel
{
	public interface IEnemyShipDescriptionPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IObservableValue<bool> isVisible, IObservableValue<IShipViewModel> viewModelProperty, ILogicElement button, IUiConfiguration uiConfig);
	}
}
