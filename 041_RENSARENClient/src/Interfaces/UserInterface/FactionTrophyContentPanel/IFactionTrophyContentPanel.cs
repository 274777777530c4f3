using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophyContentPanel
{
    /// <summary>
    /// The Faction Trophy Content Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IFactionTrophyContentPanel : IUserInterfaceBase
    {
    }
}
