using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoTextPanel
{
    /// <summary>
    /// The Info Text Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoTextPanel : IUserInterfaceBase
    {
    }
}
