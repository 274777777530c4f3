/*
 * Builds the on-screen marker for one world-map graph node and mirrors that node's entity state in
 * it whenever UpdateNodeState runs. Observable fields hold lock, reachability, health, scout
 * state, hidden and finished flags and the story battle. Handlers registered in InitBindings turn
 * those fields into marker, mesh colour, tooltip and node-info changes. All colour choices go
 * through the scout-state-aware colour set. SetIsReachable and SetHovered feed the rest of the
 * input, and Dispose releases the bindings.
 */
using System;
using Codify;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI.WorldMap;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.LevelDesignScripts;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


namespace RENSAREN.Client.UserInterface
{
    public class WorldMapNodeView : ICodifiedGameObject, ICodifiedPrefab, IVisualWorldMapNodeEntity, IInventoryVisualEntity
    {
        private CodeAccess mCodeAccess;
        private NodeInfoView mNodeInfo;
        public WorldMapNodeView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // The NodeInfo child is wrapped once; UpdateNodeInfo and UpdateColors reach its
            // MainSymbol and Marker through this object.
            mNodeInfo = new NodeInfoView(mCodeAccess.GetSubAccess("NodeInfo").gameObject);
        }
        /// <summary>
        /// Instantiates Prefabs/WorldMap/WorldMapNode from Resources; the entity constructor chains
        /// here, so every full view owns a fresh copy.
        /// </summary>
        public WorldMapNodeView() : this(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/WorldMap/WorldMapNode")))
        {
        }
        public GameObject gameObject
        {
            get
            {
                return mCodeAccess.gameObject;
            }
        }
        public RectTransform HealthGroup
        {
            get
            {
                return mCodeAccess.GetComponent<RectTransform>("HealthGroup");
            }
        }

        public Image HealthBar
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("HealthBar");
            }
        }

        public Image NodeMarker
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("NodeMarker");
            }
        }

        public Image LockMarker
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("LockMarker");
            }
        }

        public RectTransform ToolTip
        {
            get
            {
                return mCodeAccess.GetComponent<RectTransform>("ToolTip");
            }
        }

        public ITextMeshProUGUIAccess ToolTipText
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ToolTipText");
            }
        }

        public RectTransform CheckMark
        {
            get
            {
                return mCodeAccess.GetComponent<RectTransform>("CheckMark");
            }
        }

        public NodeInfoView NodeInfo
        {
            get
            {
                return mNodeInfo;
            }
        }

        /// <summary>
        /// Resources path of the sprite shown in NodeInfo in place of the story battle icon while
        /// the scout state id is 1442093.
        /// </summary>
        private const string UNKNOWN_INFO_SYMBOL = "UI/Meta/Worldmap/worldmapAgentUnknown";

        /// <summary>
        /// Stays null on views built without the entity constructor; the handlers check it before
        /// touching its mesh or effect.
        /// </summary>
        private readonly NodeComponent mNodeComponent;
        private readonly ObservableVariable<bool> mIsLocked = new ObservableVariable<bool>(false);
        private readonly ObservableVariable<bool> mIsHidden = new ObservableVariable<bool>(false);
        private readonly ObservableVariable<bool> mIsReachable = new ObservableVariable<bool>(false);
        /// <summary>
        /// Created only in InitBindings, so it is null for views made with the other constructors;
        /// Dispose checks for that.
        /// </summary>
        private BindingRepository mBindingRepository;
        /// <summary>
        /// Set only when the manager reports a placement for this node; otherwise the view is never
        /// reparented.
        /// </summary>
        private GameObject mNodeVisualRoot;
        /// <summary>
        /// Result of HasNodePlacement; UpdateHiddenState keeps the object inactive while it is
        /// false, even when the node is not hidden.
        /// </summary>
        private bool mValidPlacement;

        /// <summary>
        /// Last hover state; UpdateColors replays it through UpdateSelected so a recolour keeps the
        /// selected tint and the tooltip.
        /// </summary>
        private bool mSelected = false;
        private readonly ObservableVariable<int> mNodeCurrentHealth = new ObservableVariable<int>(0);
        private readonly ObservableVariable<int> mNodeScoutStateID = new ObservableVariable<int>(0);
        private readonly ObservableVariable<int> mNodeMaximumHealth = new ObservableVariable<int>(0);
        private readonly ObservableVariable<string> mNodeName = new ObservableVariable<string>("");
        private readonly ObservableVariable<string> mNodeDescription = new ObservableVariable<string>("");
        private WorldMapEntityColorSet mCurrentNodeColorSet = WorldMapEntityColorSet.NormalNodeColors;
        private readonly ObservableVariable<bool> mIsFinishedBattleMap = new ObservableVariable<bool>(false);
        private readonly ObservableVariable<StoryBattleComponent> mStoryBattle = new ObservableVariable<StoryBattleComponent>(null);
        private IVisualNodeManager mVisualNodeManager;

        /// <summary>
        /// Order matters: the manager and GraphNode must be set before GetNodeComponent and
        /// SetGraphNodeIDToNodeVisualComponent use GraphNode.Id. UpdateParenting sets
        /// mValidPlacement before the hidden-state handler reads it. InitBindings registers the
        /// handlers before UpdateNodeState writes the fields they observe. The view models come
        /// last and receive the finished view.
        /// </summary>
        public WorldMapNodeView(
            Entity entity,
            IVisualNodeManager visualNodeManager,
            IGraphNode node,
            IInventorySystem inventorySystem,
            IVisualEntityRegistry registry) : this()
        {
            mVisualNodeManager = visualNodeManager;
            Entity = entity;
            GraphNode = node;
            // Readonly, so it can only be assigned here; the other constructors leave it null.
            mNodeComponent = mVisualNodeManager.GetNodeComponent(GraphNode.Id);
            SetGraphNodeIDToNodeVisualComponent();
            UpdateParenting(mVisualNodeManager);
            InitBindings();
            UpdateNodeState();
            InventoryViewModel = new InventoryViewModel(registry, this, inventorySystem);
            NodeViewModel = new NodeViewModel(this);
        }

        /// <summary>
        /// Disposes the binding repository only if InitBindings created one.
        /// </summary>
        public void Dispose()
        {
            if (mBindingRepository != null)
            {
                mBindingRepository.Dispose();
            }
        }

        public IInventoryViewModel InventoryViewModel { get; }
        public Entity Entity { get; }
        public Vector2D LookDirection { get; set; }
        public string DisplayName => mNodeName.Value;

        /// <summary>
        /// Reads and writes the root's world position, the same value UpdateParenting sets from
        /// NodeIdToWorldMapCameraScreenPosition.
        /// </summary>
        public Vector3 WorldPosition
        {
            get
            {
                return this.gameObject.transform.position;
            }
            set
            {
                this.gameObject.transform.position = value;
            }
        }

        public IGenericVisualEntitySnapshot GetSnapshot()
        {
            return null;
        }

        public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
        {
            
        }

        public VisualEntityVisibility Visibility { get; }

        public IGraphNode GraphNode { get; }
        public GameObject GameObject
        {
            get
            {
                return this.gameObject;
            }
        }

        /// <summary>
        /// These getters hand out the backing observables themselves, so callers watch the same
        /// values the bindings use; only this class assigns them.
        /// </summary>
        public IObservableValue<bool> IsLocked { get { return mIsLocked; } }

        public IObservableValue<bool> IsFinishedBattleMap { get { return mIsFinishedBattleMap; } }

        public IObservableValue<bool> IsHidden { get { return mIsHidden; } }

        public IObservableValue<string> NodeName { get { return mNodeName; } }

        public IObservableValue<string> NodeDescription { get { return mNodeDescription; } }

        public IObservableValue<bool> IsReachable { get { return mIsReachable; } }

        public IObservableValue<int> NodeMaximumHealth { get { return mNodeMaximumHealth; } }

        public IObservableValue<int> NodeCurrentHealth { get { return mNodeCurrentHealth; } }

        public IObservableValue<int> ScoutStateID { get { return mNodeScoutStateID; } }

        public INodeViewModel NodeViewModel { get; }

        /// <summary>
        /// Missing components fall back as follows: no lock component means unlocked, no status
        /// value gives 0 and 0 health, and no scout component gives scout id 0. Name and
        /// description keep their previous values when their component is absent.
        /// </summary>
        public void UpdateNodeState()
        {
            // Nodes are locked per faction here: the node shows as locked when any faction is
            // locked out of it.
            mIsLocked.Value = Entity.TryGetComponent(out NodeLockComponent nodeLockComponent) && nodeLockComponent.LockedFactions.Any();

            if (Entity.TryGetComponent(out NameComponent nameComponent))
            {
                mNodeName.Value = nameComponent.Name;
            }

            if (Entity.TryGetComponent(out NodeDescriptionComponent nodeDescriptionComponent))
            {
                mNodeDescription.Value = nodeDescriptionComponent.Description;
            }

            StatusValue statusValue = null;

            if (Entity.TryGetComponent(out StatusValueContainer valueContainer))
            {
                // The status value with id 458753 supplies MaxValue and Value as the node's
                // maximum and current health.
                statusValue = valueContainer.GetById(458753);
            }

            if (statusValue != null)
            {
                mNodeMaximumHealth.Value = (int)statusValue.MaxValue;
                mNodeCurrentHealth.Value = (int)statusValue.Value;
            }
            else
            {
                mNodeMaximumHealth.Value = 0;
                mNodeCurrentHealth.Value = 0;
            }

            if (Entity.TryGetComponent(out ScoutStateComponent bascanStateHolder))
            {
                mNodeScoutStateID.Value = bascanStateHolder.CurrentState.Id;
            }
            else
            {
                mNodeScoutStateID.Value = 0;
            }
            // Only the node's first story battle is tracked; it is null when the node has none,
            // and UpdateColorSet then picks the normal node colours.
            mStoryBattle.Value = GraphNode.StoryBattles.FirstOrDefault();
            mIsHidden.Value = GraphNode.IsHidden;
            mIsFinishedBattleMap.Value = GraphNode.IsFinishedBattleMap;
        }

        public void SetIsReachable(bool reachable)
        {
            mIsReachable.Value = reachable;
        }

        /// <summary>
        /// Hover is handled as selection: it recolours the mesh and shows or hides the name
        /// tooltip.
        /// </summary>
        public void SetHovered(bool hovered)
        {
            UpdateSelected(hovered);
        }

        /// <summary>
        /// The text is rebuilt only when showing; hiding leaves the last text in place and only
        /// deactivates the tooltip.
        /// </summary>
        public void ShowNameToolTip(bool show)
        {
            if (show)
            {
                string translatedScoutStateString = "";
                string dispalyString = LocalizationManager.Translate(mNodeName.Value).ToUpper();

                // A node without NodeNotWonBattleCompoment counts as cleared; only nodes that
                // still carry it show their scout intel, if present.
                if (!Entity.HasComponent<NodeNotWonBattleCompoment>())
                {
                    translatedScoutStateString = LocalizationManager.Translate("Location.Cleared");
                }
                else if (Entity.TryGetComponent(out ScoutStateIntelComponent component))
                {
                    translatedScoutStateString = LocalizationManager.Translate(component.Intel);
                }
                // Example: a name translating to "Fort" with intel translating to "Guarded" gives
                // "FORT", two line breaks, then "Guarded"; with no second line the name stands
                // alone.
                if (translatedScoutStateString != "")
                {
                    ToolTipText.Text = string.Format("{0}{1}{2}{3}",
                        dispalyString,
                        Environment.NewLine,
                        Environment.NewLine,
                        translatedScoutStateString);
                }
                else
                {
                    ToolTipText.Text = string.Format("{0}",
                       dispalyString);
                }
            }

            // As the last sibling the node is drawn above its siblings in the UI, so neighbouring
            // nodes do not cover its tooltip; this runs on hide as well.
            gameObject.transform.SetAsLastSibling();
            ToolTip.gameObject.SetActive(show);
        }

        /// <summary>
        /// Stores the graph node id on the first NodeVisualComponent found in the prefab's
        /// hierarchy; a prefab without one makes construction throw.
        /// </summary>
        private void SetGraphNodeIDToNodeVisualComponent()
        {
            NodeVisualComponent nodeVisualComponent = gameObject.GetComponentInChildren<NodeVisualComponent>();
            if (nodeVisualComponent == null)
            {
                throw new InvalidOperationException(
                    $"{nameof(WorldMapNodeView)}.{nameof(SetGraphNodeIDToNodeVisualComponent)}(): No NodeVisualComponent on prefab!");
            }

            nodeVisualComponent.NodeID = GraphNode.Id;
        }

        /// <summary>
        /// Without a placement the view logs an error, is deactivated and keeps its current parent,
        /// but it is still positioned.
        /// </summary>
        private void UpdateParenting(IVisualNodeManager visualNodeManager)
        {
            var nodeVisualRoot = visualNodeManager.NodeVisualRootGameObject;

            mValidPlacement = visualNodeManager.HasNodePlacement(GraphNode.Id);
            if (mValidPlacement)
            {
                mNodeVisualRoot = nodeVisualRoot;
            }
            else
            {
                RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(WorldMapNodeView)}.{nameof(UpdateParenting)}(): " +
                                     $"No Visual Node found for NodeDefinition with Id [{GraphNode.Id}]! Deactivating!");
            }
            gameObject.SetActive(mValidPlacement);
            if (mNodeVisualRoot != null)
            {
                // worldPositionStays is false, so the local transform values are kept under the
                // new parent; the world position is then set explicitly.
                gameObject.transform.SetParent(mNodeVisualRoot.transform, false);
            }
            gameObject.transform.position = visualNodeManager.NodeIdToWorldMapCameraScreenPosition(GraphNode.Id);
        }

        /// <summary>
        /// MultiValue pairs two observables into one two-argument handler: lock with reachability,
        /// and current with maximum health. Initialize runs once all bindings are registered.
        /// </summary>
        private void InitBindings()
        {
            mBindingRepository = new BindingRepository();
            mBindingRepository.MultiValue(mIsLocked, mIsReachable, UpdateLockedAndReachable);
            mBindingRepository.Bind(mStoryBattle, UpdateStoryBattleState);
            mBindingRepository.MultiValue(mNodeCurrentHealth, mNodeMaximumHealth, UpdateHealth);
            mBindingRepository.Bind(mIsHidden, UpdateHiddenState);
            mBindingRepository.Bind(mNodeScoutStateID, UpdateScoutState);
            mBindingRepository.Bind(mIsFinishedBattleMap, UpdateFinishedBattleMap);
            mBindingRepository.Initialize();
        }

        private void UpdateFinishedBattleMap(bool isFinished)
        {
            CheckMark.gameObject.SetActive(isFinished);
        }

        /// <summary>
        /// The new id itself is unused; colours and node info are recomputed from the fields, and
        /// GetCurrentScoutStateAwareColorSet reads mNodeScoutStateID.
        /// </summary>
        private void UpdateScoutState(int a)
        {
            UpdateColorSet(mStoryBattle.Value);
            UpdateNodeInfo();
        }

        private void UpdateStoryBattleState(StoryBattleComponent storyBattle)
        {
            UpdateColorSet(storyBattle);
            UpdateHealth(mNodeCurrentHealth.Value, mNodeMaximumHealth.Value);
            UpdateNodeInfo();
        }

        /// <summary>
        /// Reads the first story battle straight from GraphNode. When there is one, the info is
        /// shown with the battle icon, or with UNKNOWN_INFO_SYMBOL when the scout id is 1442093. An
        /// empty icon path clears the sprite and makes the symbol fully transparent. When there is
        /// no battle, the info object is hidden.
        /// </summary>
        private void UpdateNodeInfo()
        {
            var activeStoryBattle = GraphNode.StoryBattles.FirstOrDefault();

            if (activeStoryBattle != null)
            {
                NodeInfo.gameObject.SetActive(true);

                var newSymbol = mNodeScoutStateID.Value == 1442093 ? UNKNOWN_INFO_SYMBOL : activeStoryBattle.Icon;

                if (!string.IsNullOrEmpty(newSymbol))
                {
                    // Resources.Load returns null for a missing path, which leaves the symbol
                    // without a sprite but still tinted.
                    var sprite = Resources.Load<Sprite>(newSymbol);
                    NodeInfo.MainSymbol.sprite = sprite;
                    NodeInfo.MainSymbol.color = GetCurrentScoutStateAwareColorSet().Normal;
                }
                else
                {
                    NodeInfo.MainSymbol.sprite = null;
                    NodeInfo.MainSymbol.color = new Color(0, 0, 0, 0);
                }
            }
            else
            {
                NodeInfo.gameObject.SetActive(false);
                NodeInfo.MainSymbol.sprite = null;
            }
        }

        private static WorldMapEntityColorSet GetUnknownDefaultColor()
        {
            return WorldMapEntityColorSet.FactionRelationColorSets[FactionRelationship.Neutral];
        }

        /// <summary>
        /// Uses renderer.material, which gives this renderer its own material instance, so tinting
        /// one node leaves others that share the material unchanged.
        /// </summary>
        private void UpdateSelected(bool selected)
        {
            mSelected = selected;

            var wmEntityColorSet = GetCurrentScoutStateAwareColorSet();
            if (mNodeComponent != null)
            {
                var meshRenderer = mNodeComponent.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer != null)
                {
                    meshRenderer.material.color = selected ? wmEntityColorSet.Selected : wmEntityColorSet.Normal;
                }
            }
            // The tooltip follows the selection, so each recolour through UpdateColors shows or
            // hides it again.
            ShowNameToolTip(selected);
        }

        /// <summary>
        /// The object stays active only with a valid placement and when not hidden. The mesh and
        /// NodeMarker are toggled only when a node component exists. Roads are refreshed for this
        /// node after every change.
        /// </summary>
        private void UpdateHiddenState(bool hidden)
        {
            gameObject.SetActive(mValidPlacement && !hidden);
            if (mNodeComponent != null)
            {
                var meshRenderer = mNodeComponent.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer != null)
                {
                    meshRenderer.enabled = !hidden;
                }
                NodeMarker.enabled = !hidden;
            }

            mVisualNodeManager.UpdateRoads(GraphNode);
        }

        private void UpdateHealth(int currentHealth, int maximumHealth)
        {
            var showHealthDisplay = false;
            HealthGroup.gameObject.SetActive(showHealthDisplay);
            if (showHealthDisplay)
            {
                HealthBar.fillAmount = (float)currentHealth / maximumHealth;
            }
        }

        /// <summary>
        /// The lock marker follows the lock flag; the node component's ScaleTransformOverTimeDelta,
        /// if any, runs only while the node is reachable.
        /// </summary>
        private void UpdateLockedAndReachable(bool locked, bool reachable)
        {
            LockMarker.enabled = locked;
            if (mNodeComponent != null)
            {
                var effect = mNodeComponent.GetComponentInChildren<ScaleTransformOverTimeDelta>();
                if (effect != null)
                {
                    effect.enabled = reachable;
                }
            }
        }

        /// <summary>
        /// A story battle selects the colour set for its StoryRelationship and sets NodeMarker to
        /// 70 by 70. With no battle, the normal node colours are used.
        /// </summary>
        private void UpdateColorSet(StoryBattleComponent storyBattle)
        {
            if (storyBattle == null)
            {
                mCurrentNodeColorSet = WorldMapEntityColorSet.NormalNodeColors;
            }
            else
            {
                mCurrentNodeColorSet = WorldMapEntityColorSet.FactionRelationColorSets[storyBattle.StoryRelationship];
                NodeMarker.rectTransform.sizeDelta = new Vector2(70f, 70f);

            }
            UpdateColors();
        }

        /// <summary>
        /// Tints the mesh with Base, makes NodeMarker transparent and colours the info marker.
        /// UpdateSelected then re-tints the mesh with Normal or Selected, and that tint is what
        /// remains.
        /// </summary>
        private void UpdateColors()
        {
            var wmEntityColorSet = GetCurrentScoutStateAwareColorSet();
            if (mNodeComponent != null)
            {
                var meshRenderer = mNodeComponent.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer != null)
                {
                    meshRenderer.material.color = wmEntityColorSet.Base;
                }
            }
            NodeMarker.color = new Color(0, 0, 0, 0);
            NodeInfo.Marker.color = wmEntityColorSet.Normal;
            UpdateSelected(mSelected);
        }

        /// <summary>
        /// Scout state id 1442093 overrides the colour set the story battle chose; any other id
        /// returns mCurrentNodeColorSet.
        /// </summary>
        private WorldMapEntityColorSet GetCurrentScoutStateAwareColorSet()
        {
            if (mNodeScoutStateID.Value == 1442093)
            {
                return GetUnknownDefaultColor();
            }

            return mCurrentNodeColorSet;
        }


        /// <summary>
        /// MainSymbol and Marker are looked up by name on every read, through the NodeInfo child's
        /// own CodeAccess.
        /// </summary>
        public class NodeInfoView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;
            public NodeInfoView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }
            public GameObject gameObject
            {
                get
                {
                    return mCodeAccess.gameObject;
                }
            }

            public Image MainSymbol
            {
                get
                {
                    return mCodeAccess.GetComponent<Image>("MainSymbol");
                }
            }

            public Image Marker
            {
                get
                {
                    return mCodeAccess.GetComponent<Image>("Marker");
                }
            }

        }
    }
}
