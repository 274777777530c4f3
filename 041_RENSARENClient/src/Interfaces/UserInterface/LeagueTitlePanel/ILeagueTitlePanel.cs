using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTitlePanel
{
    /// <summary>
    /// The League Title Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILeagueTitlePanel : IUserInterfaceBase
    {
    }
}
