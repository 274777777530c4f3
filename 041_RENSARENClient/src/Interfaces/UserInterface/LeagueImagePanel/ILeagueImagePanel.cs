using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueImagePanel
{
    /// <summary>
    /// The League Image Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeagueImagePanel : IUserInterfaceBase
    {
    }
}
