using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoTextHeaderPanel
{
    /// <summary>
    /// The Info Text Header Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoTextHeaderPanel : IUserInterfaceBase
    {
    }
}
