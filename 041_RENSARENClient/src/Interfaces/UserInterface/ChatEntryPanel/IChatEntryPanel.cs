using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatEntryPanel
{
    /// <summary>
    /// The Chat Entry Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IChatEntryPanel : IUserInterfaceBase
    {
    }
}
