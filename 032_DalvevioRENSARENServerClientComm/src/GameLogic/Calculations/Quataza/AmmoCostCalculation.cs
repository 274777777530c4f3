/*
 * A data-configured calculation, created through its parameterless constructor, that turns an ammo
 * cost into a state change. It emits one result per entity, built from the activity's source and
 * executing entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AmmoCostCalculation : ASharedEntityCalculation
    {
        public int Delta { get; set; }


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public AmmoCostCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters activityContext, Entity entity)
        {
            // The sign is flipped before the result is built, so a configured Delta of 2 reaches
            // AmmoCostCalculationResult as -2.
            return new AmmoCostCalculationResult(activityContext.Source, -Delta, activityContext.ExecutingEntity);
        }
    }
}
