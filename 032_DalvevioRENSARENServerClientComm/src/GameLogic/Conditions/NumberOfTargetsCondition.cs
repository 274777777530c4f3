using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    ///<summary>
    /// A condition for checking whether any resulution (skill) can actually hit enough entities.
    /// </summary>
    public class NumberOfTargetsCondition : ASourceCondition
    {
        public int Amount { get; set; }

        [UsedImplicitly]
        public NumberOfTargetsCondition() : base() {}

        /// <summary>
        /// The count is inclusive, and an Amount of 0 or less always passes.
        /// </summary>
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Count() >= Amount;
        }
    }
}
