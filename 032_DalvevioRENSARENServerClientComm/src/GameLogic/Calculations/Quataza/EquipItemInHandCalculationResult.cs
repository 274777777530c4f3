/*
 * Moves an item into the source's inventory and equips it in the source's hand, then shows a
 * dialogue line if equipping did not succeed. ApplySingleStateChange must run before
 * CreateVisualizationItem, because the latter reads mSuccess and mSourcePosition, which only the
 * apply step fills in. Until then mSuccess is false, so the failure line would be queued.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class EquipItemInHandCalculationResult : ACalculationResult
	{
		readonly Entity mItemFromInventory;
		Entity mSource;
		bool mSuccess;
		/// <summary>
		/// Captured just before equipping and used as the position of the failure dialogue.
		/// </summary>
		IntVector2D mSourcePosition;

		public EquipItemInHandCalculationResult(Entity source, Entity target, Entity item) :
			base(target)
		{
			mSource = source;
			mItemFromInventory = item;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			var equipmentSystem = gameworldInstance.MetaSystemsContext.EquipmentSystem;
			var inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;

			// When source and target differ, the item is first moved from Target to mSource. If
			// that move fails, nothing is equipped and mSuccess stays false, so the visualization
			// still shows the failure line.
			if (mSource != Target && !inventorySystem.MoveItemFromEntityToEntity(mItemFromInventory, Target, mSource))
			{
				return ControlFlowResult.Continue;
			}
			mSourcePosition = mSource.GetAgentGridPosition();
			mSuccess = equipmentSystem.EquipItemInHand(mSource, mItemFromInventory);
			return ControlFlowResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			var textLevel = "[level]/MercGenerics/Inventory/CannotDo";

			DialogueNameComponent nameComponent;
			InventoryItemTypeComponent typeComponent;
			// The more specific text applies only when the source's dialogue id is "Raven" and the
			// item's type is HeavyWeapon; every other failure uses the generic line.
			if (mSource.TryGetComponent(out nameComponent) && nameComponent.Id.Equals("Raven") && mItemFromInventory.TryGetComponent(out typeComponent) && typeComponent.Type == InventoryItemType.HeavyWeapon)
			{
				textLevel = "[level]/MercGenerics/Inventory/CannotEquip";
			}

			var queue = new VisualizationQueue("");

			// The dialogue item is added only when equipping failed; on success the queue stays
			// empty.
			queue.ThenIf(!mSuccess, visualizationItemFactory.CreateDialogueVisualizationItem(mSource, mSourcePosition, mSource, textLevel, ""));

			return queue;
		}
	}
}
