using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueHeaderPanel
{
    /// <summary>
    /// The League Header Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeagueHeaderPanel : IUserInterfaceBase
    {
    }
}
