namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// The loadout a new account starts with, read from the static game data like the default
    /// inventory.
    /// </summary>
    public class DefaultLoadout : Loadout
    {
    }
}
