using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoHeaderPanel
{
    /// <summary>
    /// The Info Header Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoHeaderPanel : IUserInterfaceBase
    {
    }
}
