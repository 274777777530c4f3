/*
 * Raises an alarm between two agents. ApplyTo queues a result under the source that carries both
 * entities. When the result is applied, the source logs a REPORTED runtime event, and the target
 * is put into its alarmed state and logs ALARMED with the SNITCHED_TO hint. Each side is updated
 * only if it carries an AIAgentRuntimeEventDataComponent.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class AlarmAuthoritesCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public AlarmAuthoritesCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            // The result is registered against the Source entity, but base(target) makes the
            // calculation's target the result's Target.
            entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Source, new AlarmAuthoritiesCalculationResult(entityCalculationParameters.Source, entityCalculationParameters.Target));
        }
    }

    public class AlarmAuthoritiesCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        public AlarmAuthoritiesCalculationResult(Entity source, Entity target)
            : base(target)
        {
            mSource = source;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            AIAgentRuntimeEventDataComponent sourceRuntimeEvents = mSource.GetComponent<AIAgentRuntimeEventDataComponent>();
            AIAgentRuntimeEventDataComponent targetRuntimeEvents = Target.GetComponent<AIAgentRuntimeEventDataComponent>();
            // The two sides are checked separately, so a missing component on one side does not
            // stop the other side from being updated.
            if (sourceRuntimeEvents != null)
            {
                sourceRuntimeEvents.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.REPORTED);
            }

            if (targetRuntimeEvents != null)
            {
                // The context component and its AIAgentContext are read without null checks. Any
                // target that has the runtime event component must therefore also have a context
                // with an assigned agent.
                Target.GetComponent<AIAgentContextDataComponent>().AIAgentContext.AIAgent.SetAlarmedState();
                targetRuntimeEvents.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.ALARMED.WithHint(AIAgentRuntimeDataHint.SNITCHED_TO));
            }

            return LogicStateResult.Continue;
        }
    }
}
