/*
 * Three loadout selection states, where ShipSelection is the default zero value.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public enum LoadoutState
    {
        ShipSelection,
        CharacterSelection,
        ShellSelection,
    }
}
