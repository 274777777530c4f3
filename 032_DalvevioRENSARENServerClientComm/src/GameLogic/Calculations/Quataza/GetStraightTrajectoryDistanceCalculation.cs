/*
 * Measures the distance from the calculation's source grid position to its target position. It
 * returns a result that writes this distance, as a float, into the throwing animator parameter of
 * the entity the calculation is applied to.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GetStraightTrajectoryDistanceCalculation : ASharedEntityCalculation
    {
        protected override global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity)
        {
            // Both end points come from the calculation parameters, not from the entity argument,
            // which only receives the animator change.
            float distance = calculationParameters.Source.GetAgentGridPosition().DistanceTo(calculationParameters.TargetPosition);

            return new ChangeAnimatorParametersCalculationResult(entity, new AnimatorParameterChangeFloat[] { new AnimatorParameterChangeFloat { Name = AnimatorParameters.ThrowingParameter.Name, Value = distance } });
        }
    }
}
