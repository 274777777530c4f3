using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTextCenteredPanel
{
    /// <summary>
    /// The League Text Centered Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeagueTextCenteredPanel : IUserInterfaceBase
    {
    }
}
