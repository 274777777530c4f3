/*
 * Panel contract that exposes its button for callers to wire, and takes a label string and a UI
 * context through SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel
{
    public interface IBackButtonPanel : IUserInterfaceBase, IValidProvider , IDisposable
    {
        ILogicButton Button { get; }

        void SetData(string label, IUIContext uiContext);
    }
}
