/*
 * Makes the activity's source its executing entity by writing Source into ExecutingEntity on the
 * shared activity parameters, so anything that reads that field afterwards gets the source.
 */
#region

using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SelectSourceAsExecutingEntityCalculation : ASourceCalculation
    {
        [ReSharper.UsedImplicitlyAttribute]
        public SelectSourceAsExecutingEntityCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ExecutingEntity = activityParameters.Source;
        }
    }
}
