namespace RENSAREN.Client.Interfaces.UserInterface
{
    /// <summary>
    /// The status effects model of a character's view; no caller reads a member of it yet.
    /// </summary>
    public interface ICharacterStatusEffectsModel
    {
    }
}
