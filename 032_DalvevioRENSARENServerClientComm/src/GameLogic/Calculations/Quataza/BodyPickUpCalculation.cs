/*
 * A data-configured calculation that makes the source pick up the target entity. It records a
 * single BodyPickUpCalculationResult per target, keyed on that target.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BodyPickUpCalculation : AnEntityCalculation
    {
        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public BodyPickUpCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            // The result is registered against the target, while the picking-up entity travels
            // inside it as source.
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new BodyPickUpCalculationResult(parameters.Source, parameters.Target));
        }
    }
}
