using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.StatusSubPanel
{
    /// <summary>
    /// The Status Sub Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IStatusSubPanel : IUserInterfaceBase
    {
    }
}
