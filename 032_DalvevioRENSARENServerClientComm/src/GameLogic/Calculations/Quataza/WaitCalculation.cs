using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Wait for seconds calculation.
    /// </summary>
    public class WaitCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Gets or sets the wait time.
        /// </summary>
        /// <value>
        /// The wait time.
        /// </value>
        public ACalculationExpression<float, ICalculationParameters> WaitTime { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitCalculation"/> class.
        /// </summary>
        [UsedImplicitly]
        public WaitCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The expression is evaluated once, against these parameters, when the result is
            // generated. The delay is frozen at that point. WaitTime must be set, or this line
            // throws.
            float waitTime = WaitTime.Evaluate(calculationParameters);
            // The evaluated value is passed through as it is. No clamping is applied here to zero
            // or negative times.
            return new WaitForSecondsCalculationResult(entity, waitTime);
        }
    }
}
