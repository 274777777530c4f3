using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually unequips a weapon.
    /// </summary>
    public class VisuallyUnEquipWeaponCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyUnEquipWeaponCalculation"/> class.
        /// </summary>
        public VisuallyUnEquipWeaponCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The calculation carries no settings and ignores the calculation parameters. The
            // result handles the whole unequip.
            return new VisuallyUnEquipWeaponCalculationResult(entity);
        }
    }
}
