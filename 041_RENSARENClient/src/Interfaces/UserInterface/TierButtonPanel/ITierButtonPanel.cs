using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TierButtonPanel
{
    /// <summary>
    /// The Tier Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITierButtonPanel : IUserInterfaceBase
    {
    }
}
