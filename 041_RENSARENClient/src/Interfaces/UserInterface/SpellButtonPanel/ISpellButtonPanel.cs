using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.SpellButtonPanel
{
    /// <summary>
    /// The Spell Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ISpellButtonPanel : IUserInterfaceBase
    {
    }
}
