/*
 * Runs a list of entity calculations with the activity's entity for target selection as their
 * target.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class EntityForTargetSelectionAsTargetCalculation: ASourceCalculation
    {
        public List<IEntityCalculation> Calculations { get; set; } = new List<IEntityCalculation>();

        [UsedImplicitly]
        public EntityForTargetSelectionAsTargetCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // One parameters object is built and shared, and the nested calculations run in list
            // order on that same instance. An empty list does nothing.
            var calculationParameters = new EntityCalculationParameters(activityContext.EntityForTargetSelection, activityContext);
            foreach (var calculation in Calculations)
                calculation.ApplyTo(calculationParameters);
        }
    }
}
