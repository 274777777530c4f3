/*
 * Source condition that holds when the source has a slots component and one of its slots lists the
 * executing entity among its items; a source without slots fails.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class ExecutingEntityInSourceInventoryCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            return activityParameters.Source.TryGetComponent(out SlotsComponent sc)
                && sc.Slots.Values.FirstOrDefault(s => s.Items.Contains(activityParameters.ExecutingEntity)) != null;
        }
    }
}
