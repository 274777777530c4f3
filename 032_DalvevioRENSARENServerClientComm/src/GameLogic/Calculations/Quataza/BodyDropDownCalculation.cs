/*
 * A data-configured calculation that drops whatever body the activity's source is carrying. It
 * adds a single source result whose source and target are both the activity's source, together
 * with the cell to drop onto.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BodyDropDownCalculation : ASourceCalculation
    {
        public bool UseOriginalTargetPosition { get; set; } = true;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public BodyDropDownCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // UseOriginalTargetPosition defaults to true, so the drop goes to the position first
            // chosen. This holds even if TargetPosition was changed later in the activity, for
            // example by bullet distribution.
            activityContext.ResultBuilder.AddSourceResult(new BodyDropDownCalculationResult(activityContext.Source, activityContext.Source, UseOriginalTargetPosition ? activityContext.OriginalTargetPosition : activityContext.TargetPosition));
        }
    }
}
