using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardPanel
{
    /// <summary>
    /// The Leaderboard Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeaderboardPanel : IUserInterfaceBase
    {
    }
}
