/*
 * Queues a result on the source that carries the executing entity and StatusValueID. This class
 * performs no check of its own. Any test of that status value reaching zero, and any destruction,
 * happen in DestroyExecutingEntityOnStatusValueAtZeroCalculationResult when it is applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DestroyExecutingEntityOnStatusValueAtZeroCalculation : ASourceCalculation
    {
        public int StatusValueID { get; set; }

        [UsedImplicitly]
        public DestroyExecutingEntityOnStatusValueAtZeroCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new DestroyExecutingEntityOnStatusValueAtZeroCalculationResult(activityContext.Source, activityContext.ExecutingEntity, StatusValueID));
        }
    }
}
