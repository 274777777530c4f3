using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenChatPanel
{
    /// <summary>
    /// The Black Screen Chat Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenChatPanel : IUserInterfaceBase
    {
    }
}
