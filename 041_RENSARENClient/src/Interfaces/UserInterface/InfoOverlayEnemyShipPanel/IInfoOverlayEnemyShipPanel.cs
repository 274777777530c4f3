using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayEnemyShipPanel
{
    /// <summary>
    /// The Info Overlay Enemy Ship Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayEnemyShipPanel : IUserInterfaceBase
    {
    }
}
