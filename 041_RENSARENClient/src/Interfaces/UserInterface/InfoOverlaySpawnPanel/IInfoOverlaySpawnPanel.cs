using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySpawnPanel
{
    /// <summary>
    /// The Info Overlay Spawn Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlaySpawnPanel : IUserInterfaceBase
    {
    }
}
