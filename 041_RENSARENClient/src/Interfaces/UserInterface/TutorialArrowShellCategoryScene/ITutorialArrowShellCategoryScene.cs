using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShellCategoryScene
{
    /// <summary>
    /// The Tutorial Arrow Shell Category Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowShellCategoryScene : IDynamicWindowScene
    {
    }
}
