using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogScene
{
    /// <summary>
    /// The Achievement Missing Dialog Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface IAchievementMissingDialogScene : IUserInterfaceScene
    {
    }
}
