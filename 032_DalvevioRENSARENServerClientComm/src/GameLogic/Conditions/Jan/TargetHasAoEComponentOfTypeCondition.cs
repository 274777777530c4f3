using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the AoE target has an AoE component of the specified type
    /// </summary>
    public class TargetHasAoEComponentOfTypeCondition : ASourceCondition {
        /// <summary>
        /// Comparing against this type needs the selection entity to carry an area of effect
        /// component; without it the check fails.
        /// </summary>
        public AoEType Type { get; set; }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters activityParameters) {
            AreaOfEffectComponent aoeComponent;
            // EntityForTargetSelection is used with no null check here.
            return activityParameters.EntityForTargetSelection.TryGetComponent(out aoeComponent) && aoeComponent.Type == Type;
        }
    }
}
