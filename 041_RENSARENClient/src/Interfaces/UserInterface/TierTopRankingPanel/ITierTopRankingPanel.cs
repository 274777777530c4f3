using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TierTopRankingPanel
{
    /// <summary>
    /// The Tier Top Ranking Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITierTopRankingPanel : IUserInterfaceBase
    {
    }
}
