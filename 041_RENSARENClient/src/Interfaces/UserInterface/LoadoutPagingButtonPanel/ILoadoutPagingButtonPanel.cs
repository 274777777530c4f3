using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutPagingButtonPanel
{
    /// <summary>
    /// The Loadout Paging Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILoadoutPagingButtonPanel : IUserInterfaceBase
    {
    }
}
