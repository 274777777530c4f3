/*
 * Bundles tooltip inputs: a fixed source entity and entity system plus numeric stats that callers
 * fill in. Every stat starts at 0 except ModifiedRelativeDamage.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

    public class TooltipCollectorParameters : ITooltipCollectorParameters
    {
        public TooltipCollectorParameters(Entity sourceEntity, EntitySystem entitySystem)
        {
            this.Source = sourceEntity;
            this.EntitySystem = entitySystem;
            // Starts at 1 rather than the float default of 0.
            this.ModifiedRelativeDamage = 1f;
        }

        public Entity Source { get; }

        public EntitySystem EntitySystem { get; }

        public float MinDamage { get; set; }

        public float MaxDamage { get; set; }

        public float MaxChanceForSuccess { get; set; }

        public float Ammo { get; set; }

        public float Endurance { get; set; }

        public float Cooldown { get; set; }

        public float ModifierMaxCtH { get; set; }

        public float Range { get; set; }

        public float MaximumCharges { get; set; }

        public float ToHitModifier { get; set; }

        public float ModifiedRelativeDamage { get; set; }
    }
}
