using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel
{
    /// <summary>
    /// The Meta Ui Border Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IMetaUiBorderPanel : IUserInterfaceBase
    {
    }
}
