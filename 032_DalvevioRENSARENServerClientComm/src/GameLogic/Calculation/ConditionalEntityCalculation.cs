/*
 * Chooses between two entity calculations by an entity condition evaluated on the incoming
 * parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public class ConditionalEntityCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public ConditionalEntityCalculation()
        {
        }

        public IEntityCondition InnerCondition { get; set; }

        public IEntityCalculation InnerCalculation { get; set; }

        public IEntityCalculation ElseCalculation { get; set; }

        /// <summary>
        /// InnerCondition is dereferenced without a check, so it must be set. At most one branch
        /// runs, and an unset calculation for the chosen outcome means nothing runs.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            if (InnerCondition.IsFulfilledBy(parameters))
            {
                if (InnerCalculation != null)
                {
                    InnerCalculation.ApplyTo(parameters);
                }
            }
            else if (ElseCalculation != null)
            {
                ElseCalculation.ApplyTo(parameters);
            }
        }
    }
}
