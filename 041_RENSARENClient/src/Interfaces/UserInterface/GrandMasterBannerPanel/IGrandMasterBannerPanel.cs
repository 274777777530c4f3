using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.GrandMasterBannerPanel
{
    /// <summary>
    /// The Grand Master Banner Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IGrandMasterBannerPanel : IUserInterfaceBase
    {
    }
}
