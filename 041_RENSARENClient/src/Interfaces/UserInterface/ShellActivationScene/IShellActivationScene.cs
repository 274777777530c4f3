using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ShellActivationScene
{
    /// <summary>
    /// The Shell Activation Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface IShellActivationScene : IUserInterfaceScene
    {
    }
}
