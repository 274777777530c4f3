using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TestToggleButtonPanel
{
    /// <summary>
    /// The Test Toggle Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITestToggleButtonPanel : IUserInterfaceBase
    {
    }
}
