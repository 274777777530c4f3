using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.FloatingTextPanel
{
    /// <summary>
    /// The Floating Text Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IFloatingTextPanel : IUserInterfaceBase
    {
    }
}
