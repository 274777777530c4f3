/*
 * A data-configured calculation that makes an entity speak a bark. For each entity it emits a
 * BarkCalculationResult carrying the text reference, the global flag and the chance. The visible
 * choice of presentation happens later in that result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BarkCalculation : ASharedEntityCalculation
    {
        public string TextReference { get; set; }
        public bool WaitForIt { get; set; }
        /// <summary>
        /// Defaults to 100, so a bark configured without a chance is passed on with a chance of
        /// 100.
        /// </summary>
        public int Chance { get; set; } = 100;
        public bool Global { get; set; }



        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public BarkCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new BarkCalculationResult(entity, TextReference, Global, Chance);
        }
    }
}
