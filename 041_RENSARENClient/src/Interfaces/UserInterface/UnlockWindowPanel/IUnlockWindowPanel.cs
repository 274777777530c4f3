/*
 * Declares an unlock window panel that takes a triggerable element, content typed only as object,
 * and a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.UserInterface.UnlockWindowPanel
{
    public interface IUnlockWindowPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext);
    }
}
