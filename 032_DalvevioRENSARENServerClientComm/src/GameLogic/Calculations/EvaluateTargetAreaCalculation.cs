/*
 * Sets the target area for the hit. A missed target position clears the area to 0; any other hit
 * quality restores the original target area id. The returned result changes no game state, so this
 * side effect on the parameters, made while the result is generated, is the calculation's real
 * effect.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class EvaluateTargetAreaCalculation: ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
        {
            // Only Miss clears the area; every other hit quality keeps the original id.
            if (parameters.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss)
            {
                parameters.TargetAreaId = 0;
            }
            else
            {
                parameters.TargetAreaId = parameters.OriginalTargetAreaId;
            }

            return new EvaluateTargetAreaCalculationResult(entity);
        }
    }

    public class EvaluateTargetAreaCalculationResult : ACalculationResult
    {
        public EvaluateTargetAreaCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            return ControlFlowResult.Continue;
        }
    }
}
