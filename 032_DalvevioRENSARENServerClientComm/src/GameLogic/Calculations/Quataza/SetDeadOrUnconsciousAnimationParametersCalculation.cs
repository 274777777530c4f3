/*
 * Produces, for the entity it is given, a result that records whether that entity is dead or
 * unconscious and forwards this to the visualization.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetDeadOrUnconsciousAnimationParametersCalculation : ASharedEntityCalculation
    {
        protected override global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity)
        {
            return new SetDeadOrUnconsciousAnimationParametersCalculationResult(entity);
        }
    }
}
