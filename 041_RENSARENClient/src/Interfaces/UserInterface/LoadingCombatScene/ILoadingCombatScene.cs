using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingCombatScene
{
    /// <summary>
    /// The Loading Combat Scene; the loading screen manager drives it as its ILoadingScreen.
    /// </summary>
    public interface ILoadingCombatScene : ILoadingScreen
    {
    }
}
