/*
 * Adds, for the target entity, a result that later tries to move the target's selected weapon to
 * the source.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class StealWeaponFromTargetCalculation : AnEntityCalculation {
        [UsedImplicitly]
        public StealWeaponFromTargetCalculation() {
        }

        public override void ApplyTo(EntityCalculationParameters parameters) {
            var target = parameters.Target;
            var source = parameters.Source;

            // The result is registered under the target. The source is passed along as the
            // receiver of the weapon.
            parameters.ResultBuilder.AddEntityResult(target, new StealWeaponFromTargetCalculationResult(target, source));
        }
    }
}
