/*
 * Holds per-target results of an activity calculation: damage scaling, impact position, a bliss
 * flag and cover. Every instance starts with no cover and a damage modifier of 1, and the entity
 * passed to the public constructor is not stored.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class EntityCalculationWorkspace
    {
        public float RelativeDamageModifier { get; set; }
        public IntVector2D? ImpactPosition { get; set; }
        public bool BlissEffect { get; set; }
        public ICover Cover { get; set; }

        private EntityCalculationWorkspace()
        {
            Cover = NoCover.Instance;
            RelativeDamageModifier = 1;
        }

        public EntityCalculationWorkspace(Entity entity)
            : this()
        {
        }
    }
}
