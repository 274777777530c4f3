using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMainGoal
{
    /// <summary>
    /// The Tutorial Arrow Main Goal panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowMainGoal : IUserInterfaceBase
    {
    }
}
