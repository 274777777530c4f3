/*
 * Publishes whether a main menu button is visible and unlocked, handles its click, and is
 * disposable.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression {
    public interface IUnlockableMainMenuButtonViewModel : IDisposable {
        IObservableValue<bool> IsButtonVisible { get; }
        IObservableValue<bool> IsButtonUnlocked { get; }
        void UnlockableOnClick();
    }
}
