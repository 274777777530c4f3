using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentHardCurrencyButtonPanel
{
    /// <summary>
    /// The Content Hard Currency Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IContentHardCurrencyButtonPanel : IUserInterfaceBase
    {
    }
}
