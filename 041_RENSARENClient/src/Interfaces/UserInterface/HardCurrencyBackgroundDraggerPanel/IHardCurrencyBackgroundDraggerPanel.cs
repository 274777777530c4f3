/*
 * Declares a hard currency background dragger panel contract. SetData takes an update dispatcher
 * alongside the draggable panel, and it takes no UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.HardCurrencyBackgroundDraggerPanel
{
	public interface IHardCurrencyBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IUpdateDispatcher updateDispatcher, ILogicDraggablePanel draggablePanel);
	}
}
