/*
 * Passes when the hit quality recorded for the target position in the source workspace is Miss;
 * any other hit quality fails.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Is fullfilled if the source misses
    /// </summary>
    public class SourceMissCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss;
        }
    }
}
