using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ButtonRoundLtRPanel
{
    /// <summary>
    /// The Button Round Lt RPanel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IButtonRoundLtRPanel : IUserInterfaceBase
    {
    }
}
