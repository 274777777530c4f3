/*
 * Declares a shells generator dialog that is filled from a shell content view model and a UI
 * context and exposes its continue button to callers.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ShellsGeneratorDialogPanel
{
    public interface IShellsGeneratorDialogPanel : IUserInterfaceBase, IValidProvider
    {
        ILogicButton ContinueButton { get; }

        void SetData(IShellContentViewModel aetherShell, IUIContext uiContext);
    }
}
