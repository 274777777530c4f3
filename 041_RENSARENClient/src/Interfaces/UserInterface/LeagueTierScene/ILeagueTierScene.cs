using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene
{
    /// <summary>
    /// The screen shown while the league rank is determined.
    /// </summary>
    public interface ILeagueTierScene : IUserInterfaceScene
    {
    }
}
