/*
 * Enumerates the outcomes a damage result can take, from Miss and Evaded through Hit, Critical and
 * Absorbed.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills
{
    public enum DamageType
    {
        Miss,
        Interrupted,
        Evaded,
        CoverHit,
        Hit,
        Critical,
        Shrapnel,
        Disarmed,
        Failed,
        NoResult,
        StatusEffect,
        Absorbed
    }
}
