/*
 * Source condition that passes when the activity's source has a ControlComponent reporting
 * IsAIControlled.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class SourceIsAIControlledSourceCondition : ASourceCondition
    {
        public SourceIsAIControlledSourceCondition() { }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            ControlComponent controlComponent;
            // A source without a ControlComponent yields false.
            if (!context.Source.TryGetComponent(out controlComponent))
            {
                return false;
            }

            return controlComponent.IsAIControlled;
        }
    }
}
