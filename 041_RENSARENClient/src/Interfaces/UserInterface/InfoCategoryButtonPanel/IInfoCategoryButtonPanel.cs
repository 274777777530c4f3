using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoCategoryButtonPanel
{
    /// <summary>
    /// The Info Category Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoCategoryButtonPanel : IUserInterfaceBase
    {
    }
}
