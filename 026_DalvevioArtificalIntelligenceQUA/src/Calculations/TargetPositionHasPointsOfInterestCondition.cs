/*
 * Source condition that holds when the acting agent's team knows at least one point of interest
 * within Range of the activity's target position that passes the filters. AssignedOnly keeps only
 * points assigned to this agent. LoS, on by default, requires line of sight from the agent to the
 * point. A source without AIAgentContextDataComponent never fulfils it. Range serves both as the
 * search radius around the target position and as the sight limit from the agent.
 */
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class TargetPositionHasPointsOfInterestCondition : ASourceCondition
    {

        public int Range { get; set; }

        public bool LoS { get; set; } = true;

        public bool AssignedOnly { get; set; }

        [UsedImplicitly]
        public TargetPositionHasPointsOfInterestCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            Entity entity = context.Source;

            AIAgentContextDataComponent aiAgentContextDataComponent =
                entity.GetComponent<AIAgentContextDataComponent>();

            if (aiAgentContextDataComponent == null)
            {
                return false;
            }

            return aiAgentContextDataComponent.AIAgentContext.AIAgent.AITeam.PointOfInterestManagement.GetPointsOfInterestAtPosition(
                    context.TargetPosition, Range, poi => IsValid(poi, aiAgentContextDataComponent.AIAgentContext.AIAgent, context.GameworldInstance.LineOfSightEvaluator))
                .Any();
        }
        
        private bool IsValid(PointOfInterest poi, IAIAgent aiAgent, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.ILineOfSightEvaluator losEvaluator)
        {
            // Each filter is skipped when its flag is false, so with both off any point found
            // counts.
            return (!AssignedOnly || poi.AssignedAgent == aiAgent.Entity) && (!LoS || HasLoS(poi, aiAgent.Entity, losEvaluator));
        }

        private bool HasLoS(PointOfInterest poi, Entity aiAgent, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.ILineOfSightEvaluator losEvaluator)
        {
            global::RENSAREN.Core.Compatibility.Math.IntVector2D poiPosition = poi.Position;
            
            global::RENSAREN.Core.Compatibility.Math.IntVector2D relativeTargeting = poiPosition - aiAgent.GetAgentGridPosition();

            // Range also limits distance from the agent, not just from the target position.
            // Squared lengths are compared against Range squared (25 for Range 5), so no square
            // root is taken.
            if (relativeTargeting.SquaredAbs() > Range * Range)
            {
                return false;
            }
            
            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.LosEntity losEntity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.LosEntity.FromEntity(aiAgent);
            
            // The point is treated as a target at its own cell with zero height.
            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.LosEntity losTarget = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.LosEntity(poiPosition, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.EntityHeight.Zero);
            
            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.ILineOfSightResult evaluation = losEvaluator.Evaluate(losEntity, losTarget, relativeTargeting, Range, 0);
            
            return evaluation.IsSatisfied;
        }
    }
    
}
