using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardEntryPanel
{
    /// <summary>
    /// The Leaderboard Entry Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeaderboardEntryPanel : IUserInterfaceBase
    {
    }
}
