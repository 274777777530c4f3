using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoCharacterSheetPanel
{
    /// <summary>
    /// The Info Character Sheet Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoCharacterSheetPanel : IUserInterfaceBase
    {
    }
}
