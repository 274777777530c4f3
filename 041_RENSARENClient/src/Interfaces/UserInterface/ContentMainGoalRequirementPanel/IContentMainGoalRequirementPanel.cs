using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentMainGoalRequirementPanel
{
    /// <summary>
    /// The Content Main Goal Requirement Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IContentMainGoalRequirementPanel : IUserInterfaceBase
    {
    }
}
