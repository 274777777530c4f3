using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessageScene
{
    /// <summary>
    /// The Player Status Message Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface IPlayerStatusMessageScene : IUserInterfaceScene
    {
    }
}
