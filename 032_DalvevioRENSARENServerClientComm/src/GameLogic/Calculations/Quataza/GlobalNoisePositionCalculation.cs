/*
 * Records a global noise at the activity's target position rather than at the processed entity,
 * then returns a noise result for that entity. Each call appends a NoiseInfo to the
 * NoiseInformation dictionary of the calculation parameters under NoiseType.Global, creating the
 * list on first use, so entries from several calculations sharing those parameters pile up
 * together. NoiseId only travels into the result.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compatibility.Math;
using NoiseType = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseType;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Emits noise at target postion. Position of the affected execution flow is ignored.
    /// </summary>
    public class GlobalNoisePositionCalculation : ASharedEntityCalculation
    {
        #region Properties

        /// <summary>
        /// Id of sound, values are defined in CommonsParameters
        /// </summary>
        public int NoiseId { get; set; }

        #endregion

        #region Construction

        [UsedImplicitly]
        public GlobalNoisePositionCalculation()
        {
        }

        #endregion

        #region Methods

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The entity's own position is never read: for an entity at (2,3) with target (7,1),
            // the noise is recorded and reported at (7,1).
            IntVector2D position = calculationParameters.TargetPosition;
            
            // Creates the Global list on first use so the indexed Add below cannot hit a missing
            // key.
            if (!calculationParameters.NoiseInformation.ContainsKey(NoiseType.Global))
            {
                calculationParameters.NoiseInformation.Add(NoiseType.Global, new System.Collections.Generic.List<NoiseInfo>());
            }

            calculationParameters.NoiseInformation[NoiseType.Global].Add(new NoiseInfo { NoiseRange = 0, Position = position });

            // Range 0 matches the stored entry, and visualization is never suppressed here.
            return new NoiseCalculationResult(entity, position, NoiseId, NoiseType.Global, 0, calculationParameters, false);
        }

        #endregion
    }
}
