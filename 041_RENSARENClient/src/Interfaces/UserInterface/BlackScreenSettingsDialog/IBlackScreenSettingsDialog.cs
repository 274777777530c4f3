using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenSettingsDialog
{
    /// <summary>
    /// The Black Screen Settings Dialog panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenSettingsDialog : IUserInterfaceBase
    {
    }
}
