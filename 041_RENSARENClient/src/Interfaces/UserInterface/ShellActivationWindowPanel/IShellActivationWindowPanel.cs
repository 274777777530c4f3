/*
 * Declares a shell activation window panel that is filled from a single shell content view model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ShellActivationWindowPanel
{
    public interface IShellActivationWindowPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IShellContentViewModel shell);
    }
}
