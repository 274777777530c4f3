using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayTurnTimerPanel
{
    /// <summary>
    /// The Info Overlay Turn Timer Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayTurnTimerPanel : IUserInterfaceBase
    {
    }
}
