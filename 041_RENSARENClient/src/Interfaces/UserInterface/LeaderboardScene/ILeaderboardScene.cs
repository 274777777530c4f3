using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardScene
{
    /// <summary>
    /// The league board; closing it hands the scene to the close callback.
    /// </summary>
    public interface ILeaderboardScene : IUserInterfaceScene
    {
    }
}
