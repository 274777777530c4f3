/*
 * Compares a number stored under Id in the source workspace's trigger activity context with the
 * configured Value, as a source condition over activity parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class ActivityContextGreaterThanCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public string Id { get; set; }
        public int Value { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public ActivityContextGreaterThanCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // A missing number yields false. The test is strict: with Value 3, a stored 4 passes
            // and a stored 3 fails.
            return context.SourceWorkspace.TriggerActivityContext.HasNumber(Id) && (context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(Id) > Value);
        }
    }
}
