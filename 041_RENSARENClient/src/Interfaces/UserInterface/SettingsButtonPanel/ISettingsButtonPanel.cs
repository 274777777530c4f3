/*
 * Declares a settings button panel that takes a callback for the quit button and an observable
 * boolean for its visibility.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.SettingsButtonPanel
{
    public interface ISettingsButtonPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(Action onQuitButtonClicked, IObservableValue<bool> isVisible);
    }
}
