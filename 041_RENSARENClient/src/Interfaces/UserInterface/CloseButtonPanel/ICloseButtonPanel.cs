/*
 * Panel contract wired with a single close action, named onClosePlayerProfile, and a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CloseButtonPanel
{
    public interface ICloseButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(Action onClosePlayerProfile, IUIContext uiContext);
    }
}
