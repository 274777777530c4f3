using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatSettingsDialogPanel
{
    /// <summary>
    /// The Combat Settings Dialog Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ICombatSettingsDialogPanel : IUserInterfaceBase
    {
    }
}
