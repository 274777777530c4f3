using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCPanel
{
    /// <summary>
    /// The Tutorial Arrow Buy HCPanel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowBuyHCPanel : IUserInterfaceBase
    {
    }
}
