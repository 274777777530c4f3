using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL5
{
    /// <summary>
    /// The Black Screen Panel L5 panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenPanelL5 : IUserInterfaceBase
    {
    }
}
