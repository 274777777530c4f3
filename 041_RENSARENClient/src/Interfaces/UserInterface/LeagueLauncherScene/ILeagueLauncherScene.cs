using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherScene
{
    /// <summary>
    /// The launcher for league matches.
    /// </summary>
    public interface ILeagueLauncherScene : IUserInterfaceScene
    {
    }
}
