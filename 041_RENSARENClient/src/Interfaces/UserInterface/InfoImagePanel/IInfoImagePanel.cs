using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoImagePanel
{
    /// <summary>
    /// The Info Image Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoImagePanel : IUserInterfaceBase
    {
    }
}
