using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.BlackScreenPlayerProfilePanel
{
    /// <summary>
    /// The Black Screen Player Profile Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IBlackScreenPlayerProfilePanel : IUserInterfaceBase
    {
    }
}
