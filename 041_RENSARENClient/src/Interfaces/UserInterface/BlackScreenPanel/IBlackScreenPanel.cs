/*
 * Panel contract with four SetData overloads: a click action alone, a click action with a panel, a
 * click action and panel with an observable claiming flag, or a panel with a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel
{
    public interface IBlackScreenPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(Action clickAction);
        void SetData(Action clickAction, IUserInterfaceBase panel);
        void SetData(Action clickAction, IUserInterfaceBase panel, IObservableValue<bool> isClaiming);
        void SetData(IUserInterfaceBase panel, IUIContext uiContext);
    }
}
