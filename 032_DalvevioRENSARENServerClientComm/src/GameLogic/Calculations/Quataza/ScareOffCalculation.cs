/*
 * Packages the configured action points, minimum distance from the source and maximum distance,
 * together with activity parameters built from the entity parameters, into a
 * ScareOffCalculationResult. That result is added as a source result and chooses and performs the
 * move itself.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ScareOffCalculation : AnEntityCalculation
    {
        public int ActionPoints { get; set; }
        public int MinimumDistanceFromSource { get; set; }
        public int MaxDistance { get; set; }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            ActivityParameters activityParameters = entityCalculationParameters.ToActivityParameters();
            entityCalculationParameters.ResultBuilder.AddSourceResult(new ScareOffCalculationResult(entityCalculationParameters.Source, entityCalculationParameters.Target, MaxDistance, ActionPoints, MinimumDistanceFromSource, activityParameters));
        }
    }
}
