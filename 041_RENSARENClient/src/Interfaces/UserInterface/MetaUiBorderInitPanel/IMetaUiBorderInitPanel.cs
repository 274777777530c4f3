using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderInitPanel
{
    /// <summary>
    /// The Meta Ui Border Init Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IMetaUiBorderInitPanel : IUserInterfaceBase
    {
    }
}
