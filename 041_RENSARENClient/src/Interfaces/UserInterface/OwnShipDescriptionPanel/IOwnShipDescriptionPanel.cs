using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.OwnShipDescriptionPanel
{
    /// <summary>
    /// The Own Ship Description Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IOwnShipDescriptionPanel : IUserInterfaceBase
    {
    }
}
