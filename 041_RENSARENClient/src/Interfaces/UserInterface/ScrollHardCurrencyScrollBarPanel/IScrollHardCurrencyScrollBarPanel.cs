/*
 * Declares the hard currency scrollbar panel. Unlike the chat and Eula scrollbar panels, its
 * SetData takes an update dispatcher instead of the UI context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollHardCurrencyScrollBarPanel
{
    using System;

    using RENSAREN.Core.Compability.Interfaces.Timing;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollHardCurrencyScrollBarPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicScrollbar ScrollBar { get; }

        void SetData(IUpdateDispatcher updateDispatcher);
    }
}
