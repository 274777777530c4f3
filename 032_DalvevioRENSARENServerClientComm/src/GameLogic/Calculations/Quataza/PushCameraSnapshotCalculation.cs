using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Push camera snapshot calculation.
    /// </summary>
    public class PushCameraSnapshotCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PushCameraSnapshotCalculation"/> class.
        /// </summary>
        public PushCameraSnapshotCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The snapshot result is tied to the calculation source, not to the per-entity
            // argument. Running this once per entity therefore yields one result per entity, each
            // with the same source.
            return new PushCameraSnapshotCalculationResult(calculationParameters.Source);
        }
    }
}
