using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoStatPanel
{
    /// <summary>
    /// The Info Stat Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoStatPanel : IUserInterfaceBase
    {
    }
}
