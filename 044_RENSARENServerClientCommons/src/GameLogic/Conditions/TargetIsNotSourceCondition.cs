/*
 * Condition that passes only when the activity's target is a different entity from its source.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsNotSourceCondition : ACondition
    {
        public TargetIsNotSourceCondition()
            : base(917504L)
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // Sameness is decided by Id equality alone.
            return context.Source.Id != context.Target.Id;
        }
    }
}
