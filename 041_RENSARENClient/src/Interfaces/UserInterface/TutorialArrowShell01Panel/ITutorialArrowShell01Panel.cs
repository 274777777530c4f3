using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShell01Panel
{
    /// <summary>
    /// The Tutorial Arrow Shell01 Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowShell01Panel : IUserInterfaceBase
    {
    }
}
