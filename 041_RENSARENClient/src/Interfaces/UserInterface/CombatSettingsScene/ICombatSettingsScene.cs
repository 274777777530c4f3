using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatSettingsScene
{
    /// <summary>
    /// The Combat Settings Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ICombatSettingsScene : IUserInterfaceScene
    {
    }
}
