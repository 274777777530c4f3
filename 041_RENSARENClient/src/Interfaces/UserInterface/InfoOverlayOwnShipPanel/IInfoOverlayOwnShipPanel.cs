using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayOwnShipPanel
{
    /// <summary>
    /// The Info Overlay Own Ship Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayOwnShipPanel : IUserInterfaceBase
    {
    }
}
