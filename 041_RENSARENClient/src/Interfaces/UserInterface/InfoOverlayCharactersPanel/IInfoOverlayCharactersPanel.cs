using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayCharactersPanel
{
    /// <summary>
    /// The Info Overlay Characters Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayCharactersPanel : IUserInterfaceBase
    {
    }
}
