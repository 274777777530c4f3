/*
 * Tracks, for one entity, a snapshot of the entities it looted and how its own slots relate to
 * them. The constructor sorts each looted entity. Those with an ItemInfoComponent become loose
 * Items. Those with a SlotsComponent become Containers, with their slot contents copied at that
 * moment. Entities with neither are ignored. GetOwnerOfItem searches that copied snapshot, and
 * Cleanup removes the owner marks pointing at this entity from items in its own slots.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
	public class InventoryChangeSubscriber
	{
		public Entity Entity;
		/// <summary>
		/// Kept only for HasLootedEntity membership checks; the sorted snapshot lives in Items and
		/// Containers.
		/// </summary>
		IEnumerable<Entity> mLootedEntities;

		public IntVector2D Position;
		public Dictionary<Entity, Dictionary<int, List<Entity>>> Containers = new Dictionary<Entity, Dictionary<int, List<Entity>>>();
		public HashSet<Entity> Items = new HashSet<Entity>();
		public SlotsComponent SlotsComponent;

		public bool HasLootedEntity(Entity entity)
		{
			return mLootedEntities.Contains(entity);
		}

		public InventoryChangeSubscriber(Entity entity, IEnumerable<Entity> lootedEntities) {
			Entity = entity;
			mLootedEntities = lootedEntities;
			if (Entity.TryGetComponent(out MultiLootIdentifierComponent multiLootIdentifierComponent))
			{
				Position = (IntVector2D)multiLootIdentifierComponent.Position;
			}
			else
			{
				// Without a MultiLootIdentifierComponent there is no position, so InvalidVector
				// marks it; SlotsComponent likewise stays null when absent.
				Position = IntVector2D.InvalidVector;
			}

			if (Entity.TryGetComponent(out SlotsComponent slotsComponent))
			{
				SlotsComponent = slotsComponent;
			}

			foreach (var lootedEntity in lootedEntities)
			{
				var slotItems = new Dictionary<int, List<Entity>>();
				// ItemInfoComponent is checked first, so an entity that has both components counts
				// only as a loose item.
				if (lootedEntity.TryGetComponent<ItemInfoComponent>(out var _))
				{
					Items.Add(lootedEntity);
				}
				else if (lootedEntity.TryGetComponent(out SlotsComponent containerSlots))
				{
					foreach (var slot in containerSlots.Slots)
					{
						// ToList makes a new list per slot, so later changes to the container's
						// slots do not alter this snapshot.
						slotItems.Add(slot.Key, slot.Value.Items.ToList());
					}
					Containers.Add(lootedEntity, slotItems);
				}
			}
		}

		public Entity GetOwnerOfItem(Entity item)
		{
			// Returns the first container, in dictionary order, whose copied slots hold the item,
			// or null if none does.
			foreach (var key in Containers.Keys)
			{
				foreach (var value in Containers[key].Values)
				{
					if (value.Contains(item))
					{
						return key;
					}
				}
			}
			return null;
		}
		
		public void Cleanup(IGameworldInstance gameworldInstance)
		{
			using (new VisualizationUnitPublisher(gameworldInstance))
			{
				if (SlotsComponent != null)
				{
					// The items are gathered into lists before any component is removed, so the
					// removal loop runs over a fixed set.
					SlotsComponent.Slots.SelectMany(p =>  p.Value.Items).ToList()
						.Where(p => p.HasComponent<OwnerComponent>() && p.GetComponent<OwnerComponent>().Owner == Entity).ToList()
						.ForEach(p =>
					         {
						         // Only the first OwnerComponent naming this entity is removed
						         // from each item.
						         p.RemoveComponent(p.GetComponents<OwnerComponent>().FirstOrDefault(x => x.Owner == Entity));
							});
				}
			}
		}
	}
}
