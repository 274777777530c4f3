using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MainMenuScene
{
    /// <summary>
    /// The main menu; its callers only show and hide it.
    /// </summary>
    public interface IMainMenuScene : IUserInterfaceScene
    {
    }
}
