using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPlayerProfileScene
{
    /// <summary>
    /// The Tutorial Arrow Player Profile Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowPlayerProfileScene : IDynamicWindowScene
    {
    }
}
