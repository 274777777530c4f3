using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Rolls the source's immune status against each instance of affliction 1507329 on the source
    /// and de-escalates or removes it on success.
    /// </summary>
    public class RollHealImmuneSystemCalculation : ASourceCalculation
    {
        /// <summary>
        /// Heal roll on the source itself; the result is added as an entity result for the source
        /// with the shared generator.
        /// </summary>
        public RollHealImmuneSystemCalculation() { }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var rng = activityContext.RandomNumberGenerator;
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new RollHealImmuneSystemCalculationResult(activityContext.Source, rng));
        }
    }

    /// <summary>
    /// Rolls the source's immune status and adds or escalates affliction 1507329 on failure.
    /// </summary>
    public class RollImmuneSystemCalculation : ASourceCalculation
    {
        /// <summary>
        /// Failed roll queues an escalation on the source; example: immune status 25 gives
        /// threshold 0.5, so a draw above 0.5 escalates.
        /// </summary>
        public RollImmuneSystemCalculation() { }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var rng = activityContext.RandomNumberGenerator;
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new RollImmuneSystemCalculationResult(activityContext.Source, rng));
        }
    }

    /// <summary>
    /// Normalizes immune system values: the immune status is changed by half the difference
    /// between its maximum and its current value, rounded up.
    /// </summary>
    public class NormalizeImmuneSystemCalculation : ASourceCalculation
    {
        /// <summary>
        /// Example: maximum 80 and current 50 gives ceil(30/2) = 15, moving the status to 65; above
        /// the maximum the change is negative.
        /// </summary>
        public NormalizeImmuneSystemCalculation() { }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var rng = activityContext.RandomNumberGenerator;
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new NormalizeImmuneSystemCalculationResult(activityContext.Source, rng));
        }
    }
}
