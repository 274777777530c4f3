/*
 * Turns the source workspace's trajectory into the throwing parameter of each entity's animator,
 * by returning a float animator-parameter change.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetTrajectoryThrowStyleAnimationParameterCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            var trajectoryResult = calculationParameters.SourceWorkspace.TrajectoryResult;
            // Without a trajectory result the throwing parameter is set to 0. Otherwise the value
            // comes from AnimatorThrowStyleIds for that trajectory and is stored as a float.
            int throwStyle = trajectoryResult != null ? AnimatorThrowStyleIds.GetAnimatorStanceValue(trajectoryResult) : 0;
            return new ChangeAnimatorParametersCalculationResult(entity, new [] {new AnimatorParameterChangeFloat() {Name = AnimatorParameters.ThrowingParameter.Name, Value = throwStyle}});
        }
    }
}
