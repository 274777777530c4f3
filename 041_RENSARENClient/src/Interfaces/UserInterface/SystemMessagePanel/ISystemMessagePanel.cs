/*
 * Declares a system message panel that shows a help text view model, with its visibility given by
 * an observable boolean.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.SystemMessagePanel
{
    public interface ISystemMessagePanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IObservableValue<bool> isVisible, IHelpTextViewModel helpText, IUIContext uiContext);
    }
}
