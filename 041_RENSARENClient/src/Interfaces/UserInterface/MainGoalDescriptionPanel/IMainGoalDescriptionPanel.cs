using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalDescriptionPanel
{
    /// <summary>
    /// The Main Goal Description Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IMainGoalDescriptionPanel : IUserInterfaceBase
    {
    }
}
