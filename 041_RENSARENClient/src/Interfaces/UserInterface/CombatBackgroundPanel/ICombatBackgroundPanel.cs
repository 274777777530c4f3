using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatBackgroundPanel
{
    /// <summary>
    /// The Combat Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ICombatBackgroundPanel : IUserInterfaceBase
    {
    }
}
