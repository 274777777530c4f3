/*
 * Declares a trophy panel that is filled from trophy data, with a triggerable element and a UI
 * context passed alongside.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Client.Interfaces.UserInterface.TrophyPanel
{
    public interface ITrophyPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(TrophyData data, ITriggerableElement triggerableElement, IUIContext uiContext);
    }
}
