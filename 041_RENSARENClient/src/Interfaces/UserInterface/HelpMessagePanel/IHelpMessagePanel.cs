/*
 * Declares a help message panel contract. Its SetData passes an observable visibility flag, a help
 * text view model and the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.HelpMessagePanel
{
	public interface IHelpMessagePanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IObservableValue<bool> isVisible, IHelpTextViewModel helpText, IUIContext uiContext);
	}
}
