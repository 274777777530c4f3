using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TierHeaderLogoPanel
{
    /// <summary>
    /// The Tier Header Logo Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITierHeaderLogoPanel : IUserInterfaceBase
    {
    }
}
