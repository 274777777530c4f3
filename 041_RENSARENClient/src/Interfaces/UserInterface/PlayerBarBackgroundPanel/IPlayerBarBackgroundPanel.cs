using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.PlayerBarBackgroundPanel
{
    /// <summary>
    /// The Player Bar Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IPlayerBarBackgroundPanel : IUserInterfaceBase
    {
    }
}
