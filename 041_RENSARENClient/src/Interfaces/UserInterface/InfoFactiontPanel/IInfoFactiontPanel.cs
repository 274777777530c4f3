using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoFactiontPanel
{
    /// <summary>
    /// The Info Factiont Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoFactiontPanel : IUserInterfaceBase
    {
    }
}
