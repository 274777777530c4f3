/*
 * Declares the settings dialog panel, set up from the scene view model, a hide-and-dispose
 * callback, a quit title, a quit button flag and a UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.SettingsDialogPanel
{
    public interface ISettingsDialogPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ISettingsSceneViewModel viewModel, Action hideAndDispose, string quitTitle, bool hideQuitButton, IUIContext uiContext);
    }
}
