using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentButtonPanel
{
    /// <summary>
    /// The Content Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IContentButtonPanel : IUserInterfaceBase
    {
    }
}
