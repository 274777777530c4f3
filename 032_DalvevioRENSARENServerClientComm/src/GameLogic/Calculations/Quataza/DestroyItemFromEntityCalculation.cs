/*
 * Finds an item on the source entity by template reference and queues its destruction for Amount
 * units, or for its whole stack with FullStack. If the source has no SlotsComponent or no item
 * matches, nothing is queued.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class DestroyItemFromEntityCalculation : ASourceCalculation
    {
        public bool FullStack;
        public int Item;
		public int Amount = 1;

		public override void ApplyTo(ActivityParameters activityContext)
		{
            Entity itemToRemove = null;
            if (activityContext.Source.TryGetComponent(out SlotsComponent slotsComponent))
            {
                // Picks the first slot holding an item whose TemplateReferenceComponent reference
                // equals Item, then the first such item in that slot; ?. yields null when the
                // chosen entry's Value is null.
                itemToRemove = slotsComponent
                    .Slots.FirstOrDefault(s => s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>()).Any(i => i.GetComponent<TemplateReferenceComponent>().Reference == Item))
                    .Value?.Items.Where(i => i.HasComponent<TemplateReferenceComponent>() && i.GetComponent<TemplateReferenceComponent>().Reference == Item).FirstOrDefault();
            }
            if (itemToRemove == null)
            {
                return;
            }
            if (FullStack)
            {
			    // The Quantity status value, or 0 when absent, overwrites Amount.
			    Amount = (int)itemToRemove.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity, 0f);
            }
			activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new DestroyItemCalculationResult(activityContext.Source, itemToRemove, Amount));
		}
	}
}
