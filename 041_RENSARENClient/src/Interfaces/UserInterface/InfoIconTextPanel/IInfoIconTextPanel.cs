using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoIconTextPanel
{
    /// <summary>
    /// The Info Icon Text Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoIconTextPanel : IUserInterfaceBase
    {
    }
}
