using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueScene
{
    /// <summary>
    /// The league overview; closing it hands the scene to the close callback.
    /// </summary>
    public interface ILeagueScene : IUserInterfaceScene
    {
    }
}
