/*
 * Records where an entity was when it disappeared through death, in the memory of the agent that
 * ran the calculation. GenerateCalculationResult pairs the entity with parameters.Source, and
 * ApplySingleStateChange later stores the entity's current agent grid position in the source's
 * AIAgentPerceptionMemoryDataComponent.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class AddDisappearingDeathPositionCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public AddDisappearingDeathPositionCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
        {
            // The processed entity becomes the result's Target, and the parameters' Source is kept
            // as the owner of the memory that gets written.
            return new AddDisappearingDeathPositionCalculationResult(entity, parameters.Source);
        }
    }

    public class AddDisappearingDeathPositionCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        public AddDisappearingDeathPositionCalculationResult(Entity target, Entity source)
            : base(target)
        {
            mSource = source;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            AIAgentPerceptionMemoryDataComponent perceptionMemoryData = mSource.GetComponent<AIAgentPerceptionMemoryDataComponent>();
            // A source without a perception memory component is skipped. The ContainsKey check
            // keeps the first position stored for a target and stops Dictionary.Add from throwing
            // on a repeated key.
            if (perceptionMemoryData != null
                && !perceptionMemoryData.DisappearingDeathPositions.ContainsKey(Target))
            {
                perceptionMemoryData.DisappearingDeathPositions.Add(Target, Target.GetAgentGridPosition());
            }

            // Continue is returned whether or not anything was written.
            return ControlFlowResult.Continue;
        }
    }
}
