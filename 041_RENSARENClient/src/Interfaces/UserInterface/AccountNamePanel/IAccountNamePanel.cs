/*
 * Contract for a disposable panel whose SetData receives a display-name view model, a close
 * callback, a tutorial trigger callback and a UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.AccountNamePanel
{
    public interface IAccountNamePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData (IDisplayNameChangeViewModel viewModel, Action closeAccountNameDialog, Action tutorialTriggerAction, IUIContext uiContext);
    }
}
