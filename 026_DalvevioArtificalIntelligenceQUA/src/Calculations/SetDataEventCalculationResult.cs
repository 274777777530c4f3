/*
 * Result that, when its single state change is applied, adds a runtime data event built from Type
 * and Hint to the target's event component.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class SetDataEventCalculationResult : ACalculationResult
    {
        public AIAgentRuntimeDataEventType Type { get; set; }

        public AIAgentRuntimeDataHint Hint { get; set; }

        public SetDataEventCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            AIAgentRuntimeEventDataComponent component = Target.GetComponent<AIAgentRuntimeEventDataComponent>();

            // A target without the component is skipped silently; the result still returns
            // Continue.
            if (component != null)
            {
                // WithHint combines type and hint into the event that is stored.
                component.AddRuntimeDataEvent(Type.WithHint(Hint));
            }

            return ControlFlowResult.Continue;
        }
    }
}
