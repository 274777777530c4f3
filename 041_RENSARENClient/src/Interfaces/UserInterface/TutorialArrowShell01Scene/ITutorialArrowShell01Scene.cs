using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShell01Scene
{
    /// <summary>
    /// The Tutorial Arrow Shell01 Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowShell01Scene : IDynamicWindowScene
    {
    }
}
