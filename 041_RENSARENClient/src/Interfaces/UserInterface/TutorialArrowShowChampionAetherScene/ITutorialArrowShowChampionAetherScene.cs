using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowChampionAetherScene
{
    /// <summary>
    /// The Tutorial Arrow Show Champion Aether Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowShowChampionAetherScene : IDynamicWindowScene
    {
    }
}
