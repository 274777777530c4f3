/*
 * Declares a league background dragger panel contract whose SetData takes only a logic draggable
 * panel.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueBackgroundDraggerPanel
{
	public interface ILeagueBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILogicDraggablePanel draggablePanel);
	}
}
