/*
 * Supplies what a tooltip collector reads: the source entity, its entity system, and float values
 * for damage range, hit chances, ammo, cooldown, range, charges, endurance and to-hit modifier.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface ITooltipCollectorParameters
    {
        Entity Source { get; }
        EntitySystem EntitySystem { get; }
        float MinDamage { get; }
        float MaxDamage { get; }
        float MaxChanceForSuccess { get; }
        float ModifierMaxCtH { get; }
        float Ammo { get; }
        float Cooldown { get; }
        float Range { get; }
        float MaximumCharges { get; }
        float Endurance { get; }
        float ToHitModifier { get; }
    }
}
