/*
 * Adds, for the target, a result carrying the configured AnimationSpeed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class TargetAnimationSpeedCalculation : AnEntityCalculation {

        /// <summary>
        /// Copied unchanged into the result. No range is enforced here.
        /// </summary>
        public float AnimationSpeed { get; set; }

        [UsedImplicitly]
        public TargetAnimationSpeedCalculation() {
        }

        public override void ApplyTo(EntityCalculationParameters parameters) {
            parameters.ResultBuilder.AddEntityResult(parameters.Target,
                new TargetAnimationSpeedCalculationResult(parameters.Target, AnimationSpeed));
        }
    }
}
