using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.OkCancelDialogScene
{
    /// <summary>
    /// The Ok Cancel Dialog Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface IOkCancelDialogScene : IUserInterfaceScene
    {
    }
}
