/*
 * Tests whether the configured Flag is in the source workspace's CalculationFlags. The class can
 * be used both as a source condition and as an entity condition.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class HasCalculationFlagCondition : ASourceCondition, IEntityCondition
    {
        public int Flag { get; set; }

        [UsedImplicitly]
        public HasCalculationFlagCondition() { }

        public bool IsFulfilledBy(EntityCalculationParameters parameters)
        {
            // Both overloads read the same flag set, so the target in the entity parameters plays
            // no part.
            return parameters.SourceWorkspace.CalculationFlags.Contains(Flag);
        }

        public override bool IsFulfilledBy(ActivityParameters parameters)
        {
            return parameters.SourceWorkspace.CalculationFlags.Contains(Flag);
        }
    }
}
