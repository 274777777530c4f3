using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoOverlayBlackScreenPanel
{
    /// <summary>
    /// The Info Overlay Black Screen Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoOverlayBlackScreenPanel : IUserInterfaceBase
    {
    }
}
