using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MessageWindowPanel
{
    /// <summary>
    /// The Message Window Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IMessageWindowPanel : IUserInterfaceBase
    {
    }
}
