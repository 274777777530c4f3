/*
 * Passes when the chosen target position, current or original depending on
 * UseOriginalTargetPosition, differs from the source's grid position, so targeting the source's
 * own cell fails.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetPositionNotSourcePositionCondition : ASourceCondition
    {
        public bool UseOriginalTargetPosition { get; set; }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var pos = UseOriginalTargetPosition ? context.OriginalTargetPosition : context.TargetPosition;
            return pos != context.Source.GetAgentGridPosition();
        }
    }
}
