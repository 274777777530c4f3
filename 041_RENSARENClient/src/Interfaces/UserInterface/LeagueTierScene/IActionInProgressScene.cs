using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene
{
    /// <summary>
    /// A scene shown while an action, such as a purchase, is in progress; its title is set by the factory that creates it.
    /// </summary>
    public interface IActionInProgressScene : IUserInterfaceScene
    {
    }
}
