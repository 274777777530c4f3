using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardEntryButtonPanel
{
    /// <summary>
    /// The Leaderboard Entry Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeaderboardEntryButtonPanel : IUserInterfaceBase
    {
    }
}
