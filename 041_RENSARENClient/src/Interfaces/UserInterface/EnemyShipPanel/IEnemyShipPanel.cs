/*
 * Declares an enemy ship panel contract. SetData takes observable visibility and ship values, UI
 * configuration and an update dispatcher. The ship is passed as an observable value, not as a
 * fixed view model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.EnemyShipPanel
{
	public interface IEnemyShipPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IObservableValue<bool> isVisible, IObservableValue<IShipViewModel> shipProperty, IUiConfiguration uiConfig, IUpdateDispatcher updateDispatcher);
	}
}
