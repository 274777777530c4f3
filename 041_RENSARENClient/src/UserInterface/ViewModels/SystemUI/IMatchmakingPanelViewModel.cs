/*
 * Declares an observable matchmaking flag, a call to stop matchmaking, and disposal.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IMatchmakingPanelViewModel : IDisposable
    {
        IObservableVariable<bool> IsMatchmaking { get; }

        void StopMatchmaking();
    }
}
