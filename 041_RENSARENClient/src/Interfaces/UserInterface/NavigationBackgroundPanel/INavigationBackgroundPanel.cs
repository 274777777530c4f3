using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.NavigationBackgroundPanel
{
    /// <summary>
    /// The Navigation Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface INavigationBackgroundPanel : IUserInterfaceBase
    {
    }
}
