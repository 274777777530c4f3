using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually re-equips a weapon calculation.
    /// </summary>
    public class VisuallyReEquipWeaponCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyReEquipWeaponCalculation"/> class.
        /// </summary>
        public VisuallyReEquipWeaponCalculation()
        {
        }

        /// <summary>
        /// Generates the calculation result.
        /// </summary>
        /// <param name="calculationParameters">The calculation parameters.</param>
        /// <param name="entity">The entity.</param>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The calculation carries no settings. The re-equip is decided entirely by the entity
            // that the shared entity calculation supplies.
            return new VisuallyReEquipWeaponCalculationResult(entity);
        }
    }
}
