/*
 * Panel contract that takes a click action, a panel and a UI context through SetData. It
 * separately receives two further panels through SetButtonData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2
{
    public interface IBlackScreenPanelL2 : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(Action clickAction, IUserInterfaceBase panel, IUIContext uiContext);
        void SetButtonData(IUserInterfaceBase panel1, IUserInterfaceBase panel2);
    }
}
