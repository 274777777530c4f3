/*
 * Exposes observable state for an upcoming-unlock display: whether it is active, whether a next
 * level exists, and the unlock's icon and description.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IUpcomingDisplayViewModel : IDisposable {
        IObservableValue<bool> IsActive { get; }
        IObservableValue<bool> HasNextLevel { get; }
        IObservableValue<string> UnlockIcon { get; }
        IObservableValue<string> UnlockDescription { get; }
    }
}
