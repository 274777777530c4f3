using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShellCategoryPanel
{
    /// <summary>
    /// The Tutorial Arrow Shell Category Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowShellCategoryPanel : IUserInterfaceBase
    {
    }
}
