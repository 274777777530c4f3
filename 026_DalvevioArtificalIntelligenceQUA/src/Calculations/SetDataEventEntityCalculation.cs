/*
 * Entity calculation that queues a SetDataEventCalculationResult on the target in its parameters,
 * carrying this calculation's Type and Hint; the event itself is recorded only when that result is
 * applied.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class SetDataEventEntityCalculation : AnEntityCalculation
    {
        
        public AIAgentRuntimeDataEventType Type { get; set; }
        
        public AIAgentRuntimeDataHint Hint { get; set; }
        
        [UsedImplicitly]
        public SetDataEventEntityCalculation() {

        }
        
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            // Type and Hint are assigned into the result here, so reassigning them on the
            // calculation later leaves results already queued unchanged.
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new SetDataEventCalculationResult(parameters.Target)
            {
                Type = Type, Hint = Hint
            });
        }
    }
}
