namespace RENSAREN.Client.Visualization.Agents
{
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

    using RENSAREN.Client.UserInterface.ViewModels.Inventory;
    using RENSAREN.Core.Compatibility.Logging;

    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.UnityCommons.Animation.MetaGameplay;
    using RENSAREN.UnityCommons.Gameplay;
    using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;

    using UnityEngine;
    using System.Linq;
    using System;

    using ViewModels;

    /// <summary>
    /// Represents how to display a WorldMap agent in the gameworld as well as system ui.
    /// </summary>
    public class WorldMapAgentView : IVisualMetaAgentEntity
    {
        /// <summary>
        /// Reference to the Entity model this View represents.
        /// </summary>
        public Entity Entity { get; }

        /// <summary>
        /// The referenced Entity model's WorldMapAgentComponent.
        /// </summary>
        private readonly WorldMapAgentComponent mWorldMapAgentComponent;

        /// <summary>
        /// The UnityEngine GameObject holding this WorldMapAgent's assets.
        /// </summary>
        private readonly GameObject mGameObject;

        /// <summary>
        /// The MetaAgentControllerComponent assigned to the UnityEngine GameObject.
        /// </summary>
        private MetaAgentControllerComponent mMetaAgentControllerComponent;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="entity">Referenced data model.</param>
        /// <param name="prefab">UnityEngine GameObject containing the assets.</param>
        /// <param name="visualNodeManager">IVisualNodeManager reference.</param>
        /// <param name="registry">IVisualEntityRegistry reference.</param>
        /// <param name="inventorySystem">IInventorySystem reference.</param>
        public WorldMapAgentView(
            Entity entity, GameObject prefab,
            IVisualNodeManager visualNodeManager,
            IVisualEntityRegistry registry,
            IInventorySystem inventorySystem)
        {
            // The passed object is used directly and renamed; it is destroyed by Dispose, so it
            // must be an instance owned by this view.
            mGameObject = prefab;
            Entity = entity;

            // Fetched without a check, unlike the components read in UpdateVisuals, so an entity
            // without it fails later when TravelTime is read.
            mWorldMapAgentComponent = entity.GetComponent<WorldMapAgentComponent>();

            mGameObject.name = $"WorldMapAgent [{entity}]";

            // Set before the controller exists, so the setter returns early here and only the
            // controller's own initial state applies.
            Visibility = VisualEntityVisibility.Invisible;

            // The controller must be initialized before UpdateVisuals, which calls
            // ActivateScoutState on the stored component.
            InitMetaAgentController(visualNodeManager.WorldAgentRootGameObject, visualNodeManager);
            UpdateVisuals();

            InventoryViewModel = new InventoryViewModel(registry, this, inventorySystem);
        }

        /// <summary>
        /// Encapsulation of the MetaAgentController visibility property.
        /// </summary>
        public VisualEntityVisibility Visibility
        {
            get
            {
                // Reads the controller without a null check, so this getter throws if
                // InitMetaAgentController never stored a component.
                return MetaAgentController.Visible ? VisualEntityVisibility.Visible : VisualEntityVisibility.Invisible;
            }
            set
            {
                // Any value other than Invisible counts as visible.
                var visible = value != VisualEntityVisibility.Invisible;

                if (mMetaAgentControllerComponent != null)
                {
                    MetaAgentController.Visible = visible;
                }
                else
                {
                    // Without a controller there is nothing to show or hide, so the renderers are
                    // left untouched.
                    return;
                }

                // Child mesh renderers are toggled as well as the controller flag, so the meshes
                // follow the same visibility.
                mMetaAgentControllerComponent.GetComponentsInChildren<MeshRenderer>().Apply(renderer => renderer.enabled = visible);
            }
        }

        public Vector2D LookDirection { get; set; }

        public string DisplayName => Entity.GetComponent<NameComponent>().Name;

        public Vector3 WorldPosition => mGameObject.transform.position;

        public IGenericVisualEntitySnapshot GetSnapshot() => null;

        public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
        {
        }

        /// <summary>
        /// Not implemented (really? not implemented?).
        /// </summary>
        /// <param name="instance">instance reference.</param>
        /// <param name="textReference">text reference.</param>
        public void Bark(IGameworldInstance instance, string textReference)
        {
            throw new NotImplementedException("WorldMapAgents currently do not bark.");
        }

        public void Initialize(ISkillsViewModel skillsViewModel, ICharacterSceneTypeViewModel sceneTypeViewModel)
        {
            SkillsViewModel = skillsViewModel;
            SceneTypeViewModel = sceneTypeViewModel;
        }

        /// <summary>
        /// Dispose of this View by making it invisible and destroying the UnityEngine GameObject reference.
        /// </summary>
        public void Dispose()
        {
            // Hides the controller and its renderers before the GameObject is destroyed.
            Visibility = VisualEntityVisibility.Invisible;

            UnityEngine.Object.Destroy(mGameObject);
        }

        /// <summary>
        /// MetaAgentController of the UnityEngine GameObject.
        /// </summary>
        public IUnityMetaAgentController MetaAgentController => mMetaAgentControllerComponent;

        /// <summary>
        /// Updates the visualization of the referenced Entity model's States.
        /// </summary>
        public void UpdateVisuals()
        {
            var scoutStateComponent = (ScoutStateComponent)null;
            var worldMapAgentComponent = (WorldMapAgentComponent)null;
            var factionMemberComponent = (FactionMemberComponent)null;

            // All three components are required; if any is missing the visuals keep their previous
            // state and the log lists which were found.
            if (!Entity.TryGetComponent(out scoutStateComponent) ||
                !Entity.TryGetComponent(out worldMapAgentComponent) ||
                !Entity.TryGetComponent(out factionMemberComponent))
            {
                Logger.Debug.Error($"{nameof(WorldMapAgentView)}.{nameof(UpdateVisuals)}): Updating visuals failed! {nameof(ScoutStateComponent)}: {scoutStateComponent != null} {nameof(WorldMapAgentComponent)}: {worldMapAgentComponent != null} {nameof(FactionMemberComponent)}: {factionMemberComponent != null}");

                return;
            }

            // Enemy colour is the default and stays in place for the scout state tested below.
            var color = WorldMapEntityColorSet.FactionRelationColorSets[FactionRelationship.Enemy].Base;

            if (scoutStateComponent.CurrentState.Id != 1442093)
            {
                // The player's own agent uses the player colours; other agents are coloured by
                // their faction's relationship to the fixed faction id.
                color = worldMapAgentComponent.IsPlayer ?
                    WorldMapEntityColorSet.PlayerAgentColors.Base :
                    WorldMapEntityColorSet.FactionRelationColorSets[factionMemberComponent.Faction.GetRelationshipTo(2424832)].Base;
            }

            mMetaAgentControllerComponent.ActivateScoutState(scoutStateComponent.CurrentState.Id, color);
        }

        public ISkillsViewModel SkillsViewModel { get; set; }

        public ICharacterSceneTypeViewModel SceneTypeViewModel { get; set; }

        /// <summary>
        /// Takes care of initializing the MetaAgentController instance of the UnityEngine GameObject.
        /// </summary>
        /// <param name="worldAgentRootGameObject">UnityEngine GameObject reference.</param>
        /// <param name="visualNodeManager">IVisualNodeManager reference.</param>
        private void InitMetaAgentController(GameObject worldAgentRootGameObject, IVisualNodeManager visualNodeManager)
        {
            // The prefab must carry a MetaAgentControllerComponent; a missing one throws on the
            // next line.
            var metaAgentControllerComponent = mGameObject.GetComponent<MetaAgentControllerComponent>();
            metaAgentControllerComponent.MetaCharacterView = this;
            metaAgentControllerComponent.InitializeLogic(worldAgentRootGameObject);

            var nodeGraphPositionComponent = (NodeGraphPositionComponent)null;
            if (!Entity.TryGetComponent(out nodeGraphPositionComponent))
            {
                // Thrown rather than logged because the agent cannot be placed on the map without
                // a node.
                throw new Exception($"{nameof(WorldMapAgentView)}." +
                                    $"{nameof(InitMetaAgentController)}(): WorldMapAgent {Entity} has no {nameof(NodeGraphPositionComponent)}!");
            }

            // move the agent this player owns to the start node
            metaAgentControllerComponent.WorldPosition = visualNodeManager.NodeIdToWorldPosition(nodeGraphPositionComponent.NodeId);

            // check if there are already agents stationed at this node
            var transforms = UnityEngine.Object
                .FindObjectsOfType<MetaAgentControllerComponent>()
                .Select(go => go.transform)
                .Where(t => Vector3.Distance(t.position, metaAgentControllerComponent.WorldPosition) < 0.5f)
                .ToArray();

            // set it to another position if that's the case
            if (transforms.Length > 1)
            {
                // The offset is uniform in [-1, 1) on x and z; for example NextDouble 0.75 gives
                // +0.5, and y is kept.
                var random = new System.Random();
                var position = metaAgentControllerComponent.WorldPosition;
                metaAgentControllerComponent.WorldPosition = new Vector3(position.x + (float)random.NextDouble() * 2f - 1, position.y, position.z + (float)random.NextDouble() * 2f - 1);
                metaAgentControllerComponent.RotateRandom();
            }

            metaAgentControllerComponent.TravelTime = mWorldMapAgentComponent.TravelTime;

            // Stored last, so the Visibility setter ignores calls made before initialization
            // finishes.
            mMetaAgentControllerComponent = metaAgentControllerComponent;
        }

        public IInventoryViewModel InventoryViewModel { get; }
    }
}
