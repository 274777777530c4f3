using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutContentPanel
{
    /// <summary>
    /// The Loadout Content Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILoadoutContentPanel : IUserInterfaceBase
    {
    }
}
