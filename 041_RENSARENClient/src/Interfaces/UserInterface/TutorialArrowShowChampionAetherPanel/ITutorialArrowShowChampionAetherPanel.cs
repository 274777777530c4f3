using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowChampionAetherPanel
{
    /// <summary>
    /// The Tutorial Arrow Show Champion Aether Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowShowChampionAetherPanel : IUserInterfaceBase
    {
    }
}
