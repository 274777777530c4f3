/*
 * Queues a source result with no item, so the configured Mode alone decides whether the source
 * cycles to its next or previous weapon.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class EquipWeaponCalculation : ASourceCalculation
    {

        public WeaponEquipMode Mode { get; set; }

        public override void ApplyTo(ActivityParameters activityParameters) 
        {
            activityParameters.ResultBuilder.AddSourceResult(new EquipItemCalculationResult(activityParameters.Source, Mode, null));
        }
    }
}
