using System;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Items;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Visual layer of the campaign game (the online client's manager of the same name stands in
	/// RENSAREN.Client.Visualization). Gameworld items wait in one continuous queue and play one
	/// after another once Start has been called with the mission; the modal items (dialogue, loot,
	/// outro, last-mercenary selection) take the input and inventory UI managers from here. As the
	/// gameworld's presentation system it receives every unit the gameworld records and shows each
	/// turn's start and continuation on the scene; as its event interest it gives every spawned
	/// entity its visual and takes every despawned or destroyed entity's away, and gives a
	/// respawned entity back to the mission's screen.
	/// </summary>
	public class VisualizationManager : IVisualizationManager, IUpdatableSystem, IGameworldPresentationSystem, IEventListener<EntitySpawnVisualizationEvent>,
		IEventListener<EntityDespawnedEvent>, IEventListener<EntityRespawnedEvent>, IEventListener<DestroyAllVisualEntitiesEvent>
	{
		private readonly IContinuousVisualizationItemQueue mVisualizationItemQueue;
		private readonly IGameworldInstance mGameworldInstance;
		private readonly IScene mScene;
		private readonly StartAgentTurnStoryboardFactory mStartAgentTurnStoryboardFactory;
		private readonly ContinueTurnStoryboardFactory mContinueTurnStoryboardFactory;
		private IMissionInstance mMissionInstance;

		public VisualizationManager(IVisualEntityFactory visualEntityFactory, IInputManager inputManager, IInventoryUiManager inventoryUiManager,
			IGameworldInstance gameworldInstance, IScene scene)
		{
			mGameworldInstance = gameworldInstance;
			mScene = scene;
			var detectionUpdateStoryBoardFactory = new DetectionUpdateStoryBoardFactory(scene);
			mStartAgentTurnStoryboardFactory = new StartAgentTurnStoryboardFactory(scene, detectionUpdateStoryBoardFactory);
			mContinueTurnStoryboardFactory = new ContinueTurnStoryboardFactory(scene, detectionUpdateStoryBoardFactory);
			VisualEntityFactory = visualEntityFactory;
			InputManager = inputManager;
			InventoryUiManager = inventoryUiManager;
			VisualizationFlags = new DebugVisualizationFlags();
			mVisualizationItemQueue = new ContinuousVisualizationItemQueue();
		}

		public IVisualEntityFactory VisualEntityFactory { get; private set; }

		/// <summary>
		/// One instance for the mission, so a debug command that switches a flag reaches every
		/// storyboard factory that was handed these flags.
		/// </summary>
		public DebugVisualizationFlags VisualizationFlags { get; private set; }

		public IInputManager InputManager { get; private set; }

		public IInventoryUiManager InventoryUiManager { get; private set; }

		/// <summary>
		/// Set while a modal item (loot window, last-mercenary selection) keeps the turn open; the
		/// step that continues or ends the turn waits until it is cleared.
		/// </summary>
		public bool IsContinueEndTurnBlocked { get; private set; }

		/// <summary>
		/// Items queued before this call wait and play from here on, in the order they came.
		/// </summary>
		public void Start(IMissionInstance missionInstance)
		{
			mMissionInstance = missionInstance;
			mVisualizationItemQueue.Start();
		}

		public void EnqueueVisualizationItem(IVisualizationItem visItem)
		{
			mVisualizationItemQueue.Enqueue(visItem);
		}

		/// <summary>
		/// Advances the queue; the mission updates this every frame.
		/// </summary>
		public void Update(IDeltaTime delta)
		{
			mVisualizationItemQueue.Update(delta);
		}

		/// <summary>
		/// The unit's items join the queue in the order they were recorded.
		/// </summary>
		public void VisualizeSkillResult(VisualizationUnit visualizationUnit)
		{
			foreach (var identifiableVisualization in visualizationUnit.Visualizations)
			{
				EnqueueVisualizationItem(identifiableVisualization.Visualization);
			}
		}

		/// <summary>
		/// The start reaches the campaign's screens as recorded items, so nothing is done here.
		/// </summary>
		public void StartGameworld()
		{
		}

		public void PrepareStartTurn(StartTurnEvent @event)
		{
		}

		/// <summary>
		/// The turn's storyboard is published where the gameworld records the turn phase, so it
		/// plays in order with what the phase recorded.
		/// </summary>
		public void StartTurn(StartTurnEvent @event)
		{
			mGameworldInstance.VisualizationPublisher.Publish(mStartAgentTurnStoryboardFactory.CreateStoryboard(@event));
		}

		public void ContinueTurn(ContinueTurnEvent @event)
		{
			mGameworldInstance.VisualizationPublisher.Publish(mContinueTurnStoryboardFactory.CreateStoryboard(@event));
		}

		public void EndTurn(EndTurnEvent @event)
		{
		}

		/// <summary>
		/// The spawned entity's visual is published where the gameworld records, so it plays before
		/// what its spawn recorded. The interactive objects that the start replays (it sets
		/// SpawnInventoryItemAsWorldObject for every placed entity) are ApplyInteractiveObjectVisualState's;
		/// an inventory item spawned on the map gets its world object beside its inventory view. The
		/// items in the entity's slots were not spawned in this gameworld (a mercenary's equipment, a
		/// loaded container's contents), so they get their inventory views here.
		/// </summary>
		public void On(EntitySpawnVisualizationEvent eventData)
		{
			var entity = eventData.Entity;
			var factory = mGameworldInstance.VisualizationItemFactory;
			InteractiveObjectStateComponent interactiveObjectState;
			IVisualizationItem item = null;
			if (entity.IsWorldMapAgent() || entity.HasHealthAndConsciousnessStates())
				item = factory.CreateCharacterSpawnItem(new CharacterSpawnVisualizationDataFactory().CreateData(mGameworldInstance, entity, entity.GetAgentViewDirection()));
			else if (entity.HasComponent<GraphNodeComponent>())
				item = factory.CreateWorldMapNodeUpdateVisualizationItem(entity);
			else if (entity.HasComponent<MultiLootIdentifierComponent>())
				item = factory.CreateMultiLootVisualEntityItem(entity);
			else if (entity.TryGetComponent(out interactiveObjectState))
				item = interactiveObjectState.CurrentState == null || eventData.SpawnInventoryItemAsWorldObject ? null
					: factory.CreateInitializeInteractiveObjectState(entity, interactiveObjectState.CurrentState.Id);
			else if (entity.IsInventoryItem())
				item = new VisualizationQueue(nameof(EntitySpawnVisualizationEvent))
					.Then(eventData.SpawnInventoryItemAsWorldObject ? new ActionAsVisualizationItem(() => mScene.AddEntity(VisualEntityFactory.CreateWorldObject(entity))) : null)
					.Then(factory.CreateLazyInventoryVisualEntityItem(entity));
			// An entity without a visual publishes nothing.
			mGameworldInstance.VisualizationPublisher.Publish(item);
			SlotsComponent slots;
			if (entity.TryGetComponent(out slots))
			{
				foreach (var carriedItem in slots.Slots.Values.SelectMany(slot => slot.Items))
					mGameworldInstance.VisualizationPublisher.Publish(factory.CreateLazyInventoryVisualEntityItem(carriedItem));
			}
		}

		/// <summary>
		/// Published where the gameworld records the despawn, so it plays in order with what the
		/// despawn recorded: a world-map agent loses its figure, an inventory item its world object
		/// (its inventory view stays for the inventory it goes to), any other entity its visual as
		/// the factory's despawn item does it.
		/// </summary>
		public void On(EntityDespawnedEvent eventData)
		{
			var entity = eventData.Entity;
			var factory = mGameworldInstance.VisualizationItemFactory;
			mGameworldInstance.VisualizationPublisher.Publish(entity.IsWorldMapAgent() ? factory.CreateDespawnWorldMapAgentVisualizationItem(entity)
				: entity.IsInventoryItem() ? factory.CreateDestroyWorldObjectVisualEntityItem(entity)
				: factory.CreateDespawnVisualEntityVisualizationItem(entity, eventData.CanBeReactivated));
		}

		/// <summary>
		/// The counterpart of the reactivatable despawn (a body dropped after being carried): its
		/// kept visual entity goes back onto the mission's screen.
		/// </summary>
		public void On(EntityRespawnedEvent eventData)
		{
			mGameworldInstance.VisualizationPublisher.Publish(new VisualEntityActionVisualizationItem<IVisualEntity>(mScene.VisualEntityRegistry, eventData.Entity,
				visualEntity => mScene.MissionViewModel.AddEntity(visualEntity)));
		}

		public void On(DestroyAllVisualEntitiesEvent eventData)
		{
			mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateDestroyAllVisualEntityVisualizationItem(eventData.Entity));
		}

		public void BlockContinueEndTurn(bool block)
		{
			IsContinueEndTurnBlocked = block;
		}

		/// <summary>
		/// Plays the conversation as a bark of the entity through the mission's gameworld; before
		/// Start there is no mission and nothing is played.
		/// </summary>
		public void Bark(Entity entity, string conversation)
		{
			mMissionInstance?.GameworldInstance.VisualizationItemFactory.Bark(entity, conversation);
		}

		/// <summary>
		/// Stops the queue, so no item queued before disposal plays afterwards.
		/// </summary>
		public void Dispose()
		{
			mVisualizationItemQueue.Stop();
			(VisualEntityFactory as IDisposable)?.Dispose();
		}
	}
}
