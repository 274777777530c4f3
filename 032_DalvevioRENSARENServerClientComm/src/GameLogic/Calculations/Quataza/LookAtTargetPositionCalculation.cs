/*
 * Makes each processed entity face the activity's target position by producing a
 * LookAtPositionCalculationResult. UseOriginalTargetPosition switches the choice to the original
 * target position, and perception is refreshed because the result is built with its default flag.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class LookAtTargetPositionCalculation : ASharedEntityCalculation
    {
        #region Instance Properties

        public bool UseOriginalTargetPosition { get; set; }

        #endregion

        #region Construction

        public LookAtTargetPositionCalculation(bool useOriginalTargetPosition = false)
        {
            UseOriginalTargetPosition = useOriginalTargetPosition;
        }
        /// <summary>
        /// Chains to false, so an instance created without arguments looks at the current target
        /// position.
        /// </summary>
        [UsedImplicitly]
        public LookAtTargetPositionCalculation()
                : this(false)
        {
        }

        #endregion

        #region ACalculation<ICalculationParams>

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // For target (4,6) and original target (4,2), the entity faces (4,2) only when
            // UseOriginalTargetPosition is true.
            IntVector2D position = UseOriginalTargetPosition ? calculationParameters.OriginalTargetPosition : calculationParameters.TargetPosition;

            return new LookAtPositionCalculationResult(entity, position);
        }

        #endregion
    }
}
