/*
 * Panel contract configured only with a UI context. It takes no callbacks or data of its own.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenEulaPanel
{
    public interface IBlackScreenEulaPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IUIContext uiContext);
    }
}
