/*
 * Counterpart of the entity version that aims the SetDataEventCalculationResult at the activity's
 * source, so an activity can record a runtime data event on the acting agent itself.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class SetDataEventSourceCalculation : ASourceCalculation
    {
        public AIAgentRuntimeDataEventType Type { get; set; }
        
        public AIAgentRuntimeDataHint Hint { get; set; }
        
        [UsedImplicitly]
        public SetDataEventSourceCalculation() {

        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            // Registered through AddEntityResult keyed by the source entity, with Type and Hint
            // assigned at this point.
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new SetDataEventCalculationResult(activityContext.Source)
            {
                Type = Type,
                Hint = Hint
            });
        }
    }
    
}
