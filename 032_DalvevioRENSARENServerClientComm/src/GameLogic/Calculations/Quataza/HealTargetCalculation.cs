using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// A calculation which heals the target entity
    /// </summary>
    public class HealTargetCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public HealTargetCalculation()
        {
        }
        
        /// <summary>
        /// The amount the target shall be healed by
        /// </summary>
        public float Amount { get; set; }
        
        /// <summary>
        /// The id of the status value which will be adjusted
        /// </summary>
        public int StatusValueId { get; set; }

        /// <summary>
        /// The heal result goes on the target entity, not on the source.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            var result = new HealTargetCalculationResult(entityCalculationParameters.Target, StatusValueId, Amount);
            entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, result);
        }
    }
}
