/*
 * Declares an observable profile name and has-user flag, a user switch call, and disposal.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IProfileDisplayViewModel : IDisposable
    {
        IObservableValue<string> ProfileName { get; }
        IObservableValue<bool> HasUser { get; }

        void SwitchUser();
    }
}
