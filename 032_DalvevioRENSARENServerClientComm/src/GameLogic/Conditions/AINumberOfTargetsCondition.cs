/*
 * Checks whether an activity reaches enough targets. Outside base-cost checks it counts the
 * context's target workspaces, either all of them or only those whose entity passes
 * InnerCondition, and compares the count with Amount, so an Amount of 0 is always met.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    ///<summary>
    /// A condition for checking whether any resulution (skill) can actually hit enough entities.
    /// </summary>
    public class AINumberOfTargetsCondition : ASourceCondition
    {
        public int Amount { get; set; }
        public IEntityCondition InnerCondition { get; set; }

        [UsedImplicitly]
        public AINumberOfTargetsCondition() : base() { }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // Base-cost evaluation passes unconditionally, so the target count is only checked for
            // concrete uses.
            if (context.Usage == ActivityUsage.BaseCostsAndConditions)
            {
                return true;
            }

            if (InnerCondition == null)
            {
                return context.TargetWorkspaces.Count() >= Amount;
            }

            return CheckWithInnerCondition(context);
        }

        private bool CheckWithInnerCondition(ActivityParameters context)
        {
            // Example: three target workspaces, two accepted by InnerCondition, and Amount 2 give
            // 2 >= 2, which is true.
            var target = context.TargetWorkspaces.Count(entry => InnerCondition.IsFulfilledBy(new EntityCalculationParameters(entry.Key, context)));

            return target >= Amount;
        }
    }
}
