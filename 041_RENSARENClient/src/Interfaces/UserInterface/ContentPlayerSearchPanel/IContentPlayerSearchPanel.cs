using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentPlayerSearchPanel
{
    /// <summary>
    /// The Content Player Search Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IContentPlayerSearchPanel : IUserInterfaceBase
    {
    }
}
