using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AccountNameScene
{
    /// <summary>
    /// The dialog for changing the display name.
    /// </summary>
    public interface IAccountNameScene : IUserInterfaceScene
    {
    }
}
