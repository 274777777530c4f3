using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Source condition which is fullfilled if the original target position contains an enemy for the source entity
    /// </summary>
    public class OriginalTargetIsEnemyCondition : ATargetIsEnemyCondition
    {
        /// <summary>
        /// Returns the position first targeted, before any change to the target.
        /// </summary>
        protected override IntVector2D GetTargetPosition(ActivityParameters context)
        {
            return context.OriginalTargetPosition;
        }
    }
}
