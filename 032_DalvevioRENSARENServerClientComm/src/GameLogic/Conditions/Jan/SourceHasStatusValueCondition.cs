/*
 * Passes when the source entity has a status value with StatusValueId, whatever that value is.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SourceHasStatusValueCondition : ASourceCondition
    {
        /// <summary>
        /// Only the presence of the status value is checked; its value is never read.
        /// </summary>
        public int StatusValueId { get; set; }
        [UsedImplicitly]
        public SourceHasStatusValueCondition() { }

        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            return activityParameters.Source.HasStatusValue(StatusValueId);
        }
    }
}
