using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Makes the visual entities of a campaign mission (the online client's factory of the same name
	/// stands in RENSAREN.Client.Visualization.Agents). Objects placed in the level are found by the
	/// unique id their entity carries; everything else is instantiated from the prefab named after
	/// the entity's template.
	/// </summary>
	public class VisualEntityFactory : IVisualEntityFactory
	{
		/// <summary>
		/// Resources path of an entity template's prefab, by template name.
		/// </summary>
		private const string TEMPLATE_PREFAB_PATH = "Prefabs/Templates/{0}";

		private readonly IScene mScene;
		private readonly IGameworldInstance mGameworldInstance;
		private readonly IResourceLoader mResourceLoader;

		public VisualEntityFactory(IScene scene, IGameworldInstance gameworldInstance, IResourceLoader resourceLoader)
		{
			mScene = scene;
			mGameworldInstance = gameworldInstance;
			mResourceLoader = resourceLoader;
		}

		public IIdentifiableGameObjectRegistry IdentifiableGameObjectRegistry
		{
			get { return mScene.IdentifiableGameObjectRegistry; }
		}

		public IVisualEntity CreateCharacterAgent(CharacterSpawnVisualizationData spawnData)
		{
			GameObject prefab = LoadPrefabFromTemplate(spawnData.Entity);
			return new CharacterView(spawnData.Entity, prefab.GetComponent<IUnityEntityController>(), mResourceLoader, mScene, mGameworldInstance);
		}

		public IVisualEntity CreateInteractiveObject(Entity entity)
		{
			return CreateWorldObject(entity);
		}

		/// <summary>
		/// The view gets its inventory view model, which the loot window and the inventory updates
		/// read, and its entity view model, which the hover highlighters mark, as a character's
		/// view gets them.
		/// </summary>
		public IVisualEntity CreateWorldObject(Entity entity)
		{
			var view = new WorldObjectView(entity, GetLevelOrTemplateObject(entity).GetComponent<IUnityEntityController>());
			view.Initialize(null, null, null, null, null, new InventoryViewModel(mScene.VisualEntityRegistry, view, mGameworldInstance.MetaSystemsContext.InventorySystem),
				new EntityViewModel(view), null);
			return view;
		}

		public IVisualMetaAgentEntity CreateWorldMapAgent(Entity entity)
		{
			return new WorldMapAgentView(entity, LoadPrefabFromTemplate(entity), mScene.VisualNodeManager, mScene.VisualEntityRegistry,
				mGameworldInstance.MetaSystemsContext.InventorySystem);
		}

		/// <summary>
		/// The node's view comes from the world map's own node prefab.
		/// </summary>
		public IVisualWorldMapNodeEntity CreateWorldMapNode(Entity entity)
		{
			var graphNode = mGameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(entity.GetComponent<GraphNodeComponent>().Id);
			return new WorldMapNodeView(entity, mScene.VisualNodeManager, graphNode, mGameworldInstance.MetaSystemsContext.InventorySystem,
				mScene.VisualEntityRegistry);
		}

		public IVisualInventoryItemEntity CreateInventoryItem(Entity entity)
		{
			return new InventoryItemView(entity, new InventoryItemViewModel(entity, mGameworldInstance.StaticData));
		}

		/// <summary>
		/// The loot window shows the container through the view's inventory view model.
		/// </summary>
		public IInventoryVisualEntity CreateMultiLootItem(Entity entity)
		{
			var view = new MultiLootView(entity);
			view.Initialize(new InventoryViewModel(mScene.VisualEntityRegistry, view, mGameworldInstance.MetaSystemsContext.InventorySystem));
			return view;
		}

		public GameObject LoadPrefabFromTemplate(Entity spawnEventEntity)
		{
			var templateName = spawnEventEntity.GetComponent<TemplateReferenceComponent>().Name;
			return Object.Instantiate(mResourceLoader.LoadResource<GameObject>(string.Format(TEMPLATE_PREFAB_PATH, templateName)));
		}

		/// <summary>
		/// The view takes the new controller over and destroys the old one's object.
		/// </summary>
		public void UpdateCharacterController(IVisualEntity entity)
		{
			entity.UpdatePrefab(LoadPrefabFromTemplate(entity.Entity).GetComponent<IUnityEntityController>());
		}

		/// <summary>
		/// The level's object stands where the level placed it; the template's object is put on
		/// the entity's cell.
		/// </summary>
		private GameObject GetLevelOrTemplateObject(Entity entity)
		{
			UniqueIdComponent uniqueIdComponent;
			if (entity.TryGetComponent(out uniqueIdComponent))
				return mScene.IdentifiableGameObjectRegistry.GameObjects[uniqueIdComponent.Id].EngineObject;

			var templateObject = LoadPrefabFromTemplate(entity);
			templateObject.transform.position = VisualizationItemFactory.CellToWorldPosition(mGameworldInstance.RuntimeGrid, entity.GetAgentGridPosition());
			return templateObject;
		}
	}
}
