/*
 * Two kinds of death cry: a scream or a muffled one.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public enum DeathCryType
    {
        Scream,
        Muffled
    }
}
