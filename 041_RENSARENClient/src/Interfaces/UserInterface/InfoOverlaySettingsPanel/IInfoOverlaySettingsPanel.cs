using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySettingsPanel
{
    /// <summary>
    /// The Info Overlay Settings Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlaySettingsPanel : IUserInterfaceBase
    {
    }
}
