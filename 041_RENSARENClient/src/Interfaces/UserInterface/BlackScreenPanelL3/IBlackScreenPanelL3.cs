using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3
{
    /// <summary>
    /// The Black Screen Panel L3 panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenPanelL3 : IUserInterfaceBase
    {
    }
}
