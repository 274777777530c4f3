using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundScene
{
    /// <summary>
    /// The background behind the menu scenes.
    /// </summary>
    public interface IGeneralBackgroundScene : IUserInterfaceScene
    {
    }
}
