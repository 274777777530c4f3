using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.StatusScene
{
    /// <summary>
    /// The Status Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface IStatusScene : IUserInterfaceScene
    {
    }
}
