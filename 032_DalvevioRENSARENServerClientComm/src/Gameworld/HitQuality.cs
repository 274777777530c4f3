/*
 * Quality of a hit: a normal hit, a critical hit or a miss.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public enum HitQuality
    {
        Hit,
        CriticalHit,
        Miss,
    }
}
