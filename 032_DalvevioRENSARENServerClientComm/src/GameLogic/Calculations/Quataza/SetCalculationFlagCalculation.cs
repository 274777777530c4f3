/*
 * Adds Flag to the source workspace's calculation flags as a side effect and returns null, so no
 * result is queued for the entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetCalculationFlagCalculation : ASharedEntityCalculation
    {
        public int Flag { get; set; }

        [UsedImplicitly]
        public SetCalculationFlagCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Every call adds the flag again, once for each entity this is applied to.
            calculationParameters.SourceWorkspace.CalculationFlags.Add(Flag);
            return null;
        }
    }
}
