/*
 * Queues, on the source, the destruction of the entity executing the activity for Amount units,
 * which defaults to 1.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class DestroyExecutingEntityCalculation : ASourceCalculation
    {
        public bool FullStack;
		public int Amount = 1;

		public override void ApplyTo(ActivityParameters activityContext)
		{
            // With FullStack, the item's Quantity status value (0 if absent) is written into
            // Amount and stays stored in the field; for example, Quantity 7 gives 7.
            if (FullStack)
            {
			    Amount = (int)activityContext.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity, 0f);
            }
			activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new DestroyItemCalculationResult(activityContext.Source, activityContext.ExecutingEntity, Amount));
		}
	}
}
