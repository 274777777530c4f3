/*
 * Passes when the runtime grid cell at the chosen target position is blocked. The original target
 * position is used by default, unless UseOriginalTargetPosition is cleared. Instance is one shared
 * object, so setting its property changes it for every user.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetPositionBlockedCondition : ASourceCondition
    {
        public bool UseOriginalTargetPosition { get; set; } = true;

        private static TargetPositionBlockedCondition sInstance;
        public static TargetPositionBlockedCondition Instance => sInstance ?? (sInstance = new TargetPositionBlockedCondition());

        [UsedImplicitly]
        public TargetPositionBlockedCondition() : base() {}

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var pos = UseOriginalTargetPosition ? context.OriginalTargetPosition : context.TargetPosition;
            return context.GameworldInstance.RuntimeGrid[pos].IsBlocked;
        }
    }
}
