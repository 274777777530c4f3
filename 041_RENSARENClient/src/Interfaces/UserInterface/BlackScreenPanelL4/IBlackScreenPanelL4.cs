using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL4
{
    /// <summary>
    /// The Black Screen Panel L4 panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenPanelL4 : IUserInterfaceBase
    {
    }
}
