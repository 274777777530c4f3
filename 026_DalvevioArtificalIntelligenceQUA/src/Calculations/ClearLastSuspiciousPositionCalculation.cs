/*
 * Wipes two remembered positions from the acting agent's perception memory. ApplyTo queues a
 * source result that targets the source itself. Applying that result sets the last far disappeared
 * enemy position and the last heard noise position to IntVector2D.InvalidVector.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class ClearLastSuspiciousPositionCalculation : ASourceCalculation
    {
        [UsedImplicitly]
        public ClearLastSuspiciousPositionCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // The source is passed as the result's Target, so the calculation only ever changes
            // the acting entity.
            activityParameters.ResultBuilder.AddSourceResult(new ClearLastSuspiciousPositionCalculationResult(activityParameters.Source));
        }
    }

    public class ClearLastSuspiciousPositionCalculationResult : ACalculationResult
    {
        public ClearLastSuspiciousPositionCalculationResult(Entity target)
            : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // An entity without the perception memory component is left unchanged, and the result
            // still continues.
            if (Target.TryGetComponent(out AIAgentPerceptionMemoryDataComponent perceptionMemoryData))
            {
                // Both fields are reset together, so the two fields cannot be left holding
                // different states after this result.
                perceptionMemoryData.LastFarDisappearedEnemyPosition = IntVector2D.InvalidVector;
                perceptionMemoryData.LastHeardNoisePosition = IntVector2D.InvalidVector;
            }

            return ControlFlowResult.Continue;
        }
    }
}
