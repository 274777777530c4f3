/*
 * Gathers inventories to scan and, for every item in every slot, queues a status change when the
 * item has status value mStatusValueId and a component of type T. With mCheckTeammates set, the
 * inventories are the mercenary and global stash inventories returned for Target. Otherwise only
 * Target's own SlotsComponent is used, if it has one. No value is changed here directly; the work
 * is queued as ModifyStatusValueByAmountCalculationResult entries. The control flow result is
 * always Continue.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using RENSAREN.Core.Compatibility.Components;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ModifyStatusValueOfAllItemsInAllInventoriesWithComponentCalculationResult<T> : ACalculationResult
		where T : IComponent
	{
		readonly int mStatusValueId;
		readonly float mDelta;
		readonly bool mCheckTeammates;

		public ModifyStatusValueOfAllItemsInAllInventoriesWithComponentCalculationResult(Entity target, int statusValueId, float delta, bool checkTeammates) :
			base(target)
		{
			mStatusValueId = statusValueId;
			mDelta = delta;
			mCheckTeammates = checkTeammates;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			var result = new LogicStateResult{ Result = ControlFlowResult.Continue };

			var inventories = new List<KeyValuePair<Entity, SlotsComponent>>();
			if (mCheckTeammates)
			{
				// This list replaces the empty one created above.
				inventories = Target.GetMercenaryAndGlobalStashInventories(entitySystem);
			}
			else
			{
				SlotsComponent slotsComponent;
				// If Target has no SlotsComponent, nothing is scanned and the result holds no
				// queued changes.
				if (Target.TryGetComponent(out slotsComponent))
				{
					inventories.Add(new KeyValuePair<Entity, SlotsComponent>(Target, slotsComponent));
				}
			}

			foreach (var inventory in inventories)
			{
				foreach (var slot in inventory.Value.Slots)
				{
					// ToList iterates over a copy of the slot's items rather than the slot's own
					// collection.
					foreach (var item in slot.Value.Items.ToList())
					{
						// Both tests must pass: the status value must exist on the item and the
						// item must have a T component.
						if (item.HasStatusValue(mStatusValueId))
						{
							T component;
							if (item.TryGetComponent(out component))
							{
								// Each matching item gets its own queued change. For example, a
								// Delta of -2 with three matching items queues three changes of -2
								// each.
								result.AddQueued(new ModifyStatusValueByAmountCalculationResult(item, mStatusValueId, mDelta));
							}
						}
					}
				}
			}

			return result;
		}
	}
}
