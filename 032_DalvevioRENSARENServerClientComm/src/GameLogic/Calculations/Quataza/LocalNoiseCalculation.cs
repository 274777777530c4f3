using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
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
    /// Emits noise at the position of the deployable entity instance with the given range.
    /// </summary>
    public class LocalNoiseCalculation : ASharedEntityCalculation
    {
        #region Properties

        /// <summary>
        /// Id of sound, values are defined in CommonsParameters
        /// </summary>
        public int NoiseId { get; set; }

        /// <summary>
        /// Radius of noise event
        /// </summary>
        public int Radius { get; set; }

        /// <summary>
        /// Radius can be modified via effect modifiers.
        /// If this markdown is set, the radius will be overwritten with the StatusValue. 
        /// </summary>
        public int RadiusStatusValueId { get; set; } = -1;

        /// <summary>
        /// Use radius from executing entity instead of deployable
        /// </summary>
        public bool NoiseByExecutingEntity { get; set; }
        public bool IgnoreLocalSoundVisualization { get; set; }
        #endregion

        #region Construction

        [UsedImplicitly]
        public LocalNoiseCalculation()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records a local noise with a radius at the entity's position.
        /// </summary>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            int radius = Radius;
            // The executing entity only affects where the radius is looked up. The noise is still
            // placed at the entity.
            Entity sourceEntity = NoiseByExecutingEntity ? calculationParameters.ExecutingEntity : entity;
            StatusValueContainer statusValueContainer;
            // A value of -1 or below turns off the lookup. If the component or value is missing,
            // Radius is used.
            if (this.RadiusStatusValueId > -1 && sourceEntity.TryGetComponent(out statusValueContainer))
            {
                StatusValue totalRange;
                if (statusValueContainer.TryGet(this.RadiusStatusValueId, out totalRange))
                {
                    // The cast truncates toward zero. For example, 2.7 becomes 2 and -0.5 becomes
                    // 0.
                    radius = (int)totalRange.Value;
                }
            }

            // The position is the entity's, even when NoiseByExecutingEntity is set.
            IntVector2D position = entity.GetAgentGridPosition();
            
            // Creates the Local list on first use.
            if (!calculationParameters.NoiseInformation.ContainsKey(NoiseType.Local))
            {
                calculationParameters.NoiseInformation.Add(NoiseType.Local, new System.Collections.Generic.List<NoiseInfo>());
            }

            // Stores the resolved radius, the same one passed to the result below.
            calculationParameters.NoiseInformation[NoiseType.Local].Add(new NoiseInfo { NoiseRange = radius, Position = position });

            return new NoiseCalculationResult(entity, position, NoiseId, NoiseType.Local, radius, calculationParameters, IgnoreLocalSoundVisualization);
        }

        #endregion
    }
}
