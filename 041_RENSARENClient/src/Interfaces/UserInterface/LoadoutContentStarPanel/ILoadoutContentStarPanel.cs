using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutContentStarPanel
{
    /// <summary>
    /// The Loadout Content Star Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ILoadoutContentStarPanel : IUserInterfaceBase
    {
    }
}
