/*
 * Records a global noise at the grid position of the entity being processed and returns a matching
 * noise result. Each call appends a NoiseInfo to the NoiseInformation dictionary held by the
 * calculation parameters, under NoiseType.Global, so noises from several calculations sharing
 * those parameters accumulate in one list. NoiseId is not stored in that dictionary; it is only
 * forwarded to the result.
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
    /// Emits noise at the position of the deployable entity instance
    /// </summary>
    public class GlobalNoiseEntityCalculation : ASharedEntityCalculation
    {
        #region Properties

        /// <summary>
        /// Id of sound, values are defined in CommonsParameters
        /// </summary>
        public int NoiseId { get; set; }

        #endregion

        #region Construction

        [UsedImplicitly]
        public GlobalNoiseEntityCalculation()
        {
        }

        #endregion

        #region Methods

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            IntVector2D position = entity.GetAgentGridPosition();
            
            // The list for a noise type is created on first use; without this check the indexer
            // below would throw KeyNotFoundException the first time a global noise is added.
            if (!calculationParameters.NoiseInformation.ContainsKey(NoiseType.Global))
            {
                calculationParameters.NoiseInformation.Add(NoiseType.Global, new System.Collections.Generic.List<NoiseInfo>());
            }

            // Global noise is stored with range 0, whereas the local variant stores its radius in
            // this field.
            calculationParameters.NoiseInformation[NoiseType.Global].Add(new NoiseInfo { NoiseRange = 0, Position = position });

            // The range argument is 0 to match the stored entry, and the last argument is fixed to
            // false where the local variant passes IgnoreLocalSoundVisualization.
            return new NoiseCalculationResult(entity, position, NoiseId, NoiseType.Global, 0, calculationParameters, false);
        }

        #endregion
    }
}
