/*
 * Passes when the source has a CurrentSelectedItemComponent whose Entity is set. The selected
 * entity's kind is not inspected, so any selected item counts.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the source entity has a weapon equipped
    /// </summary>
    public class SourceHasWeaponEquippedCondition : ASourceCondition {
        public SourceHasWeaponEquippedCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            CurrentSelectedItemComponent controlComponent;
            // The short-circuit makes a source without the component fail before Entity is read.
            return context.Source.TryGetComponent(out controlComponent) && controlComponent.Entity != null;
        }
    }
}
