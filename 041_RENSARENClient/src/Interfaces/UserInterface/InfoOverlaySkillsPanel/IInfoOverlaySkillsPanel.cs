using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySkillsPanel
{
    /// <summary>
    /// The Info Overlay Skills Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlaySkillsPanel : IUserInterfaceBase
    {
    }
}
