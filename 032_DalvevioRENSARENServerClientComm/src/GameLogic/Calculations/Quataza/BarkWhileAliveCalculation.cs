/*
 * Creates one BarkWhileAliveCalculationResult per entity, carrying the text reference, the Global
 * flag and the chance. The chance defaults to 100.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BarkWhileAliveCalculation : ASharedEntityCalculation
    {
        public string TextReference { get; set; }
        public bool WaitForIt { get; set; }
        public bool Global { get; set; }

        public int Chance { get; set; } = 100;
        [UsedImplicitly]
        public BarkWhileAliveCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new BarkWhileAliveCalculationResult(entity, this.TextReference, this.Global, this.Chance);
        }
    }
}
