using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayShellsPanel
{
    /// <summary>
    /// The Info Overlay Shells Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayShellsPanel : IUserInterfaceBase
    {
    }
}
