using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMoveCameraScene
{
    /// <summary>
    /// The Tutorial Arrow Move Camera Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowMoveCameraScene : IDynamicWindowScene
    {
    }
}
