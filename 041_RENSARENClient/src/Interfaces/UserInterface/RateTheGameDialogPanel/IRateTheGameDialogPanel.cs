/*
 * Declares a rate-the-game dialog panel. It is given an update dispatcher plus two callbacks, one
 * for closing and one for rating.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.RateTheGameDialogPanel
{
    using System;

    using RENSAREN.Core.Compability.Interfaces.Timing;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IRateTheGameDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IUpdateDispatcher updateDispatcher, Action onClose, Action onRateCallback);
    }
}
