/*
 * Keeps one InventoryChangeSubscriber per registered entity and reacts to inventory and component
 * events for those entities. Register builds a subscriber from the looted entities and skips
 * entities already present. Removing the MultiLootIdentifierComponent from a subscribed entity
 * runs its Cleanup and drops it. An item leaving the entity's inventory either despawns at the
 * subscriber's position if it is a tracked loose item, or runs activity 305 naming its source
 * container. An added item that carries an OwnerComponent for the entity becomes a tracked loose
 * item and runs activity 307. All lookups scan the subscriber list linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
	public class InventoryChangeSystem: IInventoryChangeSystem,
		IEventListener<ComponentRemovedEvent>,
		IEventListener<InventoryItemRemovedEvent>,
		IEventListener<InventoryItemAddedEvent>
	{
		IGameworldInstance mGameworldInstance;
        List<InventoryChangeSubscriber> mSubscribers = new List<InventoryChangeSubscriber>();
        
		public InventoryChangeSystem(IGameworldInstance gameworldInstance) {
			mGameworldInstance = gameworldInstance;
		}

		public void Register(Entity entity, IEnumerable<Entity> lootedEntities) {
            if (HasSubscriber(entity))
            {
                // A duplicate registration keeps the existing subscriber and its original
                // snapshot; the new looted entities are discarded.
                Logger.Debug.Info($"InventoryChangeSystem.Register: entity {entity} already registered");
                return;
            }
            
            mSubscribers.Add(new InventoryChangeSubscriber(entity, lootedEntities));
		}

        /// <summary>
        /// Returns true if there exists a subscriber with the given entity;
        /// </summary>
        public bool HasSubscriber(Entity entity)
        {
            return mSubscribers.FirstOrDefault(p => p.Entity == entity) != null;
		}

		/// <summary>
        /// Returns true if there exists a subscriber with the given entity and if the subscriber has the entity 'lootedEntity' in his list of entities with whom he wishes to share a multiloot
        /// </summary>
		public bool HasLootedEntity(Entity multiLoot, Entity lootedEntity)
		{
            var subscriber = mSubscribers.FirstOrDefault(p => p.Entity == multiLoot);
            return subscriber != null && subscriber.HasLootedEntity(lootedEntity);
        }

		public void On(ComponentRemovedEvent eventData) {
			if (HasSubscriber(eventData.Entity))
			{
				// Other component removals on a subscribed entity are ignored.
				if (eventData.Component is MultiLootIdentifierComponent)
				{
                    var subscriber = mSubscribers.FirstOrDefault(p => p.Entity == eventData.Entity);
                    if (subscriber != null)
                    {
                        // Cleanup runs while the subscriber is still held, then the subscriber is
                        // dropped so no later events reach it.
                        subscriber.Cleanup(mGameworldInstance);
                        mSubscribers.Remove(subscriber);
					}
				}
			}
		}

        public void On(InventoryItemRemovedEvent eventData)
        {
            InventoryChangeSubscriber subscriber = mSubscribers.FirstOrDefault(p => p.Entity == eventData.Entity);
            if (subscriber != null)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
				{
					Entity subscriberContainer;
					// Loose items are checked before containers, so an item that is in both
					// despawns and the container branch does not run. Items added through the
					// added-item event also land here.
					if (subscriber.Items.Contains(eventData.Item))
					{
				        mGameworldInstance.ActivitySystem.RunActivity(GameLogicIDs.Activities.DespawnWorldObject, NullTriggerActivityContext.Instance, eventData.Item, subscriber.Position);
					} else if ((subscriberContainer = subscriber.GetOwnerOfItem(eventData.Item)) != null)
					{
                            // The context carries the ids of the source container and the removed
                            // item.
                            var context = new SerializableActivityContext {{ContextEntries.InventorySource, subscriberContainer.Id},{ContextEntries.InventorySourceItem, eventData.Item.Id}};
                            // The container is the target, and InvalidVector is passed as the
                            // position instead of the subscriber's position.
                            mGameworldInstance.ActivitySystem.RunActivity(305, context, subscriberContainer, IntVector2D.InvalidVector);
                        }
                }
            }
        }

        public void On(InventoryItemAddedEvent eventData)
        {
            InventoryChangeSubscriber subscriber = mSubscribers.FirstOrDefault(p => p.Entity == eventData.Entity);
            if (subscriber != null)
            {
                // Only an OwnerComponent whose Owner is this subscriber's entity counts; added
                // items without one are neither tracked nor acted on.
                OwnerComponent ownerComponent = eventData.Item.GetComponents<OwnerComponent>().FirstOrDefault(p => p.Owner == subscriber.Entity);
                if (ownerComponent != null)
                {
                    // Items is a HashSet, so re-adding the same item has no effect. A later
                    // removal of this item takes the despawn branch.
                    subscriber.Items.Add(eventData.Item);
                    // The subscriber entity is the target, and the added item is passed as the
                    // executing entity.
                    mGameworldInstance.ActivitySystem.RunActivity(307, NullTriggerActivityContext.Instance, eventData.Entity, subscriber.Position, executingEntity:eventData.Item);
                }
            }
        }
	}
}
