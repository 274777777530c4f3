using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CharacterPanel
{
    /// <summary>
    /// The Character Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ICharacterPanel : IUserInterfaceBase
    {
    }
}
