using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialScene
{
    /// <summary>
    /// The tutorial dialog.
    /// </summary>
    public interface ITutorialScene : IUserInterfaceScene
    {
    }
}
