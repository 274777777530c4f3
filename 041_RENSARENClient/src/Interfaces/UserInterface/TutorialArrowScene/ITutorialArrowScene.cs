using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowScene
{
    /// <summary>
    /// The Tutorial Arrow Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowScene : IDynamicWindowScene
    {
    }
}
