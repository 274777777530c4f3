using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingCombatScene
{
    /// <summary>
    /// The Loading Combat Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ILoadingCombatScene : IUserInterfaceScene
    {
    }
}
