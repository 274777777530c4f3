using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Source condition which is fullfilled if the target position contains an enemy for the source entity
    /// </summary>
    public class TargetIsEnemyCondition : ATargetIsEnemyCondition
    {
        private static TargetIsEnemyCondition sInstance;
        public static TargetIsEnemyCondition Instance => sInstance ?? (sInstance = new TargetIsEnemyCondition());

        /// <summary>
        /// Returns the current target position rather than the original one.
        /// </summary>
        protected override IntVector2D GetTargetPosition(ActivityParameters context)
        {
            return context.TargetPosition;
        }
    }
}
