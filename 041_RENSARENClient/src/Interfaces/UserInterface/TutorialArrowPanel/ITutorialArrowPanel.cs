using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPanel
{
    /// <summary>
    /// The Tutorial Arrow Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowPanel : IUserInterfaceBase
    {
    }
}
