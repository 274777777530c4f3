using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.OrderButtonPanel
{
    /// <summary>
    /// The Order Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IOrderButtonPanel : IUserInterfaceBase
    {
    }
}
