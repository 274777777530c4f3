/*
 * A disposable window scene that receives its triggering element, arbitrary content and UI context
 * through SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IDynamicWindowScene : IUserInterfaceScene, IDisposable
    {
        void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext);
    }
}
