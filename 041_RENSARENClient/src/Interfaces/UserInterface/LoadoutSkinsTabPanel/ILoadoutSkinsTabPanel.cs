using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutSkinsTabPanel
{
    /// <summary>
    /// The Loadout Skins Tab Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILoadoutSkinsTabPanel : IUserInterfaceBase
    {
    }
}
