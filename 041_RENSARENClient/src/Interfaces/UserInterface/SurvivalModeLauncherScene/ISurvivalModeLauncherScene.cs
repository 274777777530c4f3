using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherScene
{
    /// <summary>
    /// The launcher for survival mode matches.
    /// </summary>
    public interface ISurvivalModeLauncherScene : IUserInterfaceScene
    {
    }
}
