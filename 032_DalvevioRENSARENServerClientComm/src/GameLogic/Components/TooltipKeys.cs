/*
 * String keys that identify tooltip values, grouped as damage and hit chance, critical hits, usage
 * limits, and charges and modifiers.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public static class TooltipKeys
    {
        /// <summary>
        /// These are const, so their values are compiled into every assembly that uses them, and
        /// changing one means rebuilding those callers.
        /// </summary>
        public const string MinDamage = "MINDAMAGE";
        public const string MaxDamage = "MAXDAMAGE";
        public const string MaxChanceToHit = "MAXCTH";

        public const string ChanceToCrit = "CTC";
        public const string CritMod = "CRITMOD";

        public const string Cooldown = "COOLDOWN";
        public const string Ammo = "AMMO";
        public const string Range = "RANGE";

        public const string MaximumCharges = "MAXCHARGES";
        public const string Endurance = "ENDURANCE";
        public const string ToHitModifier = "TOHITMODIFIER";
    }
}
