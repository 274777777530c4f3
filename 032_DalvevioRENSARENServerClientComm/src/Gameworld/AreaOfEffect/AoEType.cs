/*
 * Names the area-of-effect kinds; Undefined comes first, so it is the default value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public enum AoEType
    {
        Undefined,
        Smoke,
        BlissGas,
    }
}
