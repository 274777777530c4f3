using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// When a world map agent moves the results are only available within the
    /// world map agent movement visualizationitem. So we need to wait until the
    /// results are actually applied.
    /// </summary>
    public class WorldMapAgentDelayedEventCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorldMapAgentDelayedEventCalculation"/> class.
        /// </summary>
        [UsedImplicitly]
        public WorldMapAgentDelayedEventCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The result is built for the supplied entity. The event it publishes carries no data
            // about that entity.
            return new WorldMapAgentDelayedEventCalculationResult(entity);
        }
    }
}
