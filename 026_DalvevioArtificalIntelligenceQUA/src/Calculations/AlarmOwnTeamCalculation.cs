/*
 * Source calculation that queues a result for the acting entity when an activity runs. Applying
 * that result notifies the agent's team that this agent relayed information, then records a
 * REPORTED runtime event on the agent.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class AlarmOwnTeamCalculation : ASourceCalculation
    {
        [UsedImplicitly]
        public AlarmOwnTeamCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            Entity source = activityContext.Source;

            // Added as a source result, with the source entity passed to the result as its target.
            activityContext.ResultBuilder.AddSourceResult(new AlarmOwnTeamCalculationResult(source));
        }
    }

    public class AlarmOwnTeamCalculationResult : ACalculationResult
    {
        public AlarmOwnTeamCalculationResult(Entity source) : base(source)
        {
        }

        /// <summary>
        /// Both components are fetched without a null check, so the target must carry
        /// AIAgentContextDataComponent and AIAgentRuntimeEventDataComponent. The team is notified
        /// before the event is recorded, and the result always returns Continue.
        /// </summary>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            AIAgentContextDataComponent aiAgentContextDataComponent = Target.GetComponent<AIAgentContextDataComponent>();

            AIAgentRuntimeEventDataComponent runtimeEventDataComponent =
                Target.GetComponent<AIAgentRuntimeEventDataComponent>();
            
            aiAgentContextDataComponent.AIAgentContext.AIAgent.AITeam.OnInformationRelayed(aiAgentContextDataComponent
                .AIAgentContext.AIAgent);
            
            runtimeEventDataComponent.AddRuntimeDataEvent(new AIAgentRuntimeDataEvent()
            {
                EventType = AIAgentRuntimeDataEventType.REPORTED
            });

            return LogicStateResult.Continue;
        }
    }
}
