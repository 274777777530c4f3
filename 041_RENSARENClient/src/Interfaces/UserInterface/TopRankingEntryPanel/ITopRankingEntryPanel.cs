using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TopRankingEntryPanel
{
    /// <summary>
    /// The Top Ranking Entry Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITopRankingEntryPanel : IUserInterfaceBase
    {
    }
}
