/*
 * Declares an info panel contract that is set up with content, a draggable panel and UI context.
 * It also exposes two anchor game objects, ButtonSCAnchor and ButtonHCAnchor.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoPanel
{
	public interface IInfoPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IContentViewModel content, ILogicDraggablePanel draggablePanel, IUIContext uiContext);

		ILogicGameObject ButtonSCAnchor { get; }
		ILogicGameObject ButtonHCAnchor { get; }
	}
}
