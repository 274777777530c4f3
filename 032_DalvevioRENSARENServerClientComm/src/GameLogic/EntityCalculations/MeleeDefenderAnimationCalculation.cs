/*
 * Calculation that runs a nested timeline calculation, with the same parameters, only when the
 * source workspace holds a melee result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class MeleeDefenderAnimationCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public MeleeDefenderAnimationCalculation()
        {
        }

        public AnEntityCalculation Timeline { get; set; }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            if (parameters.SourceWorkspace.MeleeResult == null)
            {
                return;
            }

            // Timeline must be assigned whenever a melee result exists, since it is used without a
            // null check.
            this.Timeline.ApplyTo(parameters);
        }
    }
}
