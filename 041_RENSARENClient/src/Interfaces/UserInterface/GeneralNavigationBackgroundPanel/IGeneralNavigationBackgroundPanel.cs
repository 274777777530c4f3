using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.GeneralNavigationBackgroundPanel
{
    /// <summary>
    /// The General Navigation Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IGeneralNavigationBackgroundPanel : IUserInterfaceBase
    {
    }
}
