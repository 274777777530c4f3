using Dalvevio.RENSAREN.ServerClientCommons.Base;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Attributes;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.ResultQueues;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Queues a result that deselects the current weapon of each affected entity.
    /// </summary>
    public class DeselectWeaponCalculation : ASharedEntityCalculation
    {
        public DeselectWeaponCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DeselectWeaponCalculationResult(entity);
        }
    }
}
