using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMainGoalScene
{
    /// <summary>
    /// The Tutorial Arrow Main Goal Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowMainGoalScene : IDynamicWindowScene
    {
    }
}
