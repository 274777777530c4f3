using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ButtonRoundRtLPanel
{
    /// <summary>
    /// The Button Round Rt LPanel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IButtonRoundRtLPanel : IUserInterfaceBase
    {
    }
}
