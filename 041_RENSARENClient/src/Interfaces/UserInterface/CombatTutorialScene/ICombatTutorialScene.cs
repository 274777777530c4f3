using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatTutorialScene
{
    /// <summary>
    /// The Combat Tutorial Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ICombatTutorialScene : IUserInterfaceScene
    {
    }
}
