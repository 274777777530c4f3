/*
 * Panel contract whose SetData receives another user-interface element, named waitForHiddenPanel,
 * and an update dispatcher instead of a view model or context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.BackgroundPanel
{
    public interface IBackgroundPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IUserInterfaceBase waitForHiddenPanel, IUpdateDispatcher updateDispatcher);
    }
}
