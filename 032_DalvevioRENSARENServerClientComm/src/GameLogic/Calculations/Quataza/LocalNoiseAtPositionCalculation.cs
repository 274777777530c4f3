/*
 * Records a local noise at a position and produces a NoiseCalculationResult for it. The radius
 * comes from Radius unless a status value overrides it, and the position from PositionProvider.
 * The same radius and position are appended to the shared NoiseInformation list and passed to the
 * result.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class LocalNoiseAtPositionCalculation : ASharedEntityCalculation {
        public int NoiseId { get; set; }
        public int Radius { get; set; }
        /// <summary>
        /// Any negative id disables the status-value override of Radius.
        /// </summary>
        public int RadiusStatusValueId { get; set; } = -1;
        /// <summary>
        /// Chooses whose status values supply the radius; the result itself is always created for
        /// the processed entity.
        /// </summary>
        public bool NoiseByExecutingEntity { get; set; } = false;
        public virtual ACalculationExpression<IntVector2D, ICalculationParameters> PositionProvider { get; set; } =
            new TargetPositionExpression();

        [UsedImplicitly]
        public LocalNoiseAtPositionCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            var radius = Radius;
            var noiseSource = NoiseByExecutingEntity ? calculationParameters.ExecutingEntity : entity;
            if (RadiusStatusValueId > -1 && noiseSource.TryGetComponent(out StatusValueContainer container) &&
                container.TryGet(RadiusStatusValueId, out var statusValue)) {
                // The cast truncates, so a status value of 3.7 gives radius 3.
                radius = (int)statusValue.Value;
            }

            var noisePosition = PositionProvider.Evaluate(calculationParameters);

            // The Local list is created on first use and appended to afterwards, so noises
            // recorded on the same parameters accumulate.
            if (!calculationParameters.NoiseInformation.ContainsKey(NoiseType.Local)) {
                calculationParameters.NoiseInformation.Add(NoiseType.Local, new List<NoiseInfo>());
            }

            calculationParameters.NoiseInformation[NoiseType.Local].Add(
                new NoiseInfo {
                    NoiseRange = radius,
                    Position = noisePosition
                });

            return new NoiseCalculationResult(entity, noisePosition, NoiseId, NoiseType.Local, radius,
                calculationParameters, false);
        }
    }
}
