/*
 * World map mission view model that sorts incoming visual entities into characters (through the
 * base class), meta agents and map nodes, each kept in an observable collection for UI binding.
 * The pointer tracker's graph-node changes update CurrentlyHoveredNode. A BindingRepository
 * mirrors the rebel support system's squads into RebelSquadViewModels, and each squad view model
 * is registered with the update dispatcher. Dispose tears down the bindings, disposes and clears
 * the three collections, then runs the base cleanup. Resting start and end calls are simply
 * relayed to their events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.WorldMapUI
{
    public class WorldMapViewModel : AMissionViewModel, IWorldMapViewModel
    {
        public IMultiplayerManager MultiplayerManager { get; }

        public IObservableCollection<IVisualWorldMapNodeEntity> VisualNodes { get; }
        public IObservableCollection<IVisualMetaAgentEntity> VisualAgents { get; }
        public IObservableCollection<IRebelSquadViewModel> RebelSquadViewModels { get; }

        public IObservableValue<IVisualWorldMapNodeEntity> CurrentlyHoveredNode => mCurrentlyHoveredNode;
        
        private readonly IRebelSupportSystem mRebelSupportSystem;
        
        /// <summary>
        /// Null whenever the pointer is not over a graph node.
        /// </summary>
        private readonly ObservableVariable<IVisualWorldMapNodeEntity> mCurrentlyHoveredNode;

        #region Entity to ViewModel Collections

        /// <summary>
        /// Filled by AddAgent and trimmed only in RemoveAllVisualEntities; RemoveEntity does not
        /// touch it.
        /// </summary>
        private readonly Dictionary<Entity, IVisualMetaAgentEntity> mEntityToVisualEntityMap = new Dictionary<Entity, IVisualMetaAgentEntity>();

        #endregion

        public event Action OnStartRestingEvent;
        public event Action OnEndRestingEvent;
        
        private readonly IPointerTracker mPointerTracker;

        private BindingRepository mBindingRepository;

        public WorldMapViewModel(
            IUpdateDispatcher dispatcher,
            IActiveTeam activeTeam,
            ISelection selection,
            IVisualEntityRegistry visualEntityRegistry,
            IPointerTracker pointerTracker,
            ICampaignViewModel campaignViewModel,
            ICharacterViewModelFactory characterViewModelFactory,
            IMultiplayerManager multiplayerManager,
            IRebelSupportSystem rebelSupportSystem,
            IGameworldInstance gameworld) : 
        base(
            dispatcher, 
            activeTeam, 
            selection,
            visualEntityRegistry,
            campaignViewModel,
            characterViewModelFactory,
            gameworld)
        {
            mPointerTracker = pointerTracker;
            mRebelSupportSystem = rebelSupportSystem;
            MultiplayerManager = multiplayerManager;

            RebelSquadViewModels = new ObservableCollection<IRebelSquadViewModel>(new List<IRebelSquadViewModel>(2));
            VisualNodes = new ObservableCollection<IVisualWorldMapNodeEntity>(new List<IVisualWorldMapNodeEntity>());
            mCurrentlyHoveredNode = new ObservableVariable<IVisualWorldMapNodeEntity>(null);
            VisualAgents = new ObservableCollection<IVisualMetaAgentEntity>(new List<IVisualMetaAgentEntity>());

            // Runs last because the squad-added callback writes into RebelSquadViewModels and the
            // node binding uses mPointerTracker, both assigned above.
            SetupBindings();
        }
        
        public IGenericVisualEntity GetGenericVisualEntity(Entity entity)
        {
            // TryGet leaves the out value at its default, so an unregistered entity id returns
            // null.
            IGenericVisualEntity visualEntity = null;
            mVisualEntityRegistry.TryGet<IGenericVisualEntity>(entity.Id, out visualEntity);
            return visualEntity;
        }

        public IVisualMetaAgentEntity GetMetaAgentVisualEntity(Entity entity)
        {
            if (!mEntityToVisualEntityMap.ContainsKey(entity))
            {
                return null;
            }

            return mEntityToVisualEntityMap[entity];
        }

        /// <summary>
        /// Disposes the binding repository before disposing and clearing the collections;
        /// base.Dispose then handles the player characters and the entity map.
        /// </summary>
        public override void Dispose()
        {
            mBindingRepository.Dispose();
            mBindingRepository = null;

            VisualNodes.DisposeAll();
            VisualAgents.DisposeAll();
            RebelSquadViewModels.DisposeAll();
            VisualNodes.Clear();
            VisualAgents.Clear();
            RebelSquadViewModels.Clear();

            base.Dispose();
        }

        /// <summary>
        /// Uses the first player battle character. It is null when there are none, or when that
        /// character has neither a team nor a faction.
        /// </summary>
        public IEntityGroup PlayerBattleTeam
        {
            get
            {
                var character = PlayerBattleCharacters.FirstOrDefault();
                return character == null ? null : GetEntityGroup(character.VisualEntity);
            }
        }

        public IEntityGroup PlayerWorldMapFaction
        {
            get
            {
                // Agents without a WorldMapAgentComponent are skipped. The first agent marked
                // IsPlayer supplies the faction through GetEntityGroup.
                var character = VisualAgents.Where(p =>
                {
                    if (p.Entity.TryGetComponent<Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components.WorldMapAgentComponent>(out var worldMapAgentComponent))
                    {
                        if (worldMapAgentComponent.IsPlayer)
                        {
                            return true;
                        }
                    }

                    return false;
                }).FirstOrDefault();
                return character == null ? null : GetEntityGroup(character);
            }
        }

        /// <summary>
        /// The world map has no battle objectives, so this is always null.
        /// </summary>
        public override IBattleObjectivesViewModel BattleObjectives
        {
            get
            {
                return null;
            }
        }

        public override void AddEntity(IGenericVisualEntity visualEntity)
        {
            // The health-and-consciousness check comes first, so such an entity is treated as a
            // character even if it is also a meta agent or node. An entity that matches no branch
            // is ignored.
            if (visualEntity.Entity.HasHealthAndConsciousnessStates())
            {
                AddBattleCharacter(
                    visualEntity as IVisualEntity,
                    new CharacterMercenaryWorldMapViewModel());
            }
            else if (visualEntity is IVisualMetaAgentEntity)
            {
                AddAgent(visualEntity as IVisualMetaAgentEntity, new CharacterFactionWorldMapViewModel());
            }
            else if (visualEntity is IVisualWorldMapNodeEntity)
            {
                AddVisualNode(visualEntity as IVisualWorldMapNodeEntity);
            }
        }

        /// <summary>
        /// Only characters are removed here; agents and nodes remain until RemoveAllVisualEntities.
        /// </summary>
        public override void RemoveEntity(IGenericVisualEntity visualEntity)
        {
            if (visualEntity is IVisualEntity visualCharacter)
            {
                RemoveBattleCharacter(visualCharacter);
            }
        }

        private void SetupBindings()
        {
            mBindingRepository = new BindingRepository();

            SetupRebelSupportBinding(mBindingRepository);
            SetupNodeBinding();

            mBindingRepository.Initialize();
        }

        private void SetupNodeBinding()
        {
            // Each pointer update that changes the graph node under the cursor calls
            // OnHoveredGraphNodeChanges.
            mPointerTracker.GraphNodeChanges.Subscribe(OnHoveredGraphNodeChanges);
        }

        private void OnHoveredGraphNodeChanges(PointerPosition pointerPosition)
        {
            if (pointerPosition.GraphNode == null)
            {
                mCurrentlyHoveredNode.Value = null;
            }
            else
            {
                // Resolves the hovered graph node to its visual node through the registry, using
                // the node entity's id.
                mCurrentlyHoveredNode.Value = mVisualEntityRegistry.Get<IVisualWorldMapNodeEntity>(pointerPosition.GraphNode.Entity.Id);
            }
        }

        private void SetupRebelSupportBinding(BindingRepository bindingRepository)
        {
            // OnRebelSquadAdded and OnRebelSquadRemoved run as squads appear in and leave
            // RebelSquads.
            bindingRepository.BindHierarchical(
                mRebelSupportSystem.RebelSquads,
                OnRebelSquadAdded,
                OnRebelSquadRemoved);
        }

        /// <summary>
        /// Undoes OnRebelSquadAdded: disposes the view model, removes it from the list and
        /// unregisters it from the dispatcher.
        /// </summary>
        private void OnRebelSquadRemoved(Entity rebelSquadEntity, IRebelSquadViewModel rebelSquadViewModel)
        {
            var viewmodel = rebelSquadViewModel;
            viewmodel.Dispose();
            RebelSquadViewModels.Remove(viewmodel);

            mUpdateDispatcher.Unregister(viewmodel);
        }

        private IRebelSquadViewModel OnRebelSquadAdded(Entity rebelSquadEntity, BindingRepository squadBindings)
        {
            // Each squad gets its own view model, registered with the update dispatcher until the
            // squad is removed.
            var viewmodel = new RebelSquadViewModel(rebelSquadEntity, mVisualEntityRegistry);

            RebelSquadViewModels.Add(viewmodel);

            mUpdateDispatcher.Register(viewmodel);

            return viewmodel;
        }

        public override void RemoveAllVisualEntities(int targetId)
        {
            // Battle characters, agents and nodes for the target are all removed.
            foreach (IGenericVisualEntity visualEntity in mVisualEntityRegistry.GetAllVisualEntitiesFor(targetId))
            {
                // IVisualEntity is tested first, so a character takes that branch even if it also
                // implements an agent or node interface. Agents leave both the map and the list;
                // nodes only leave VisualNodes.
                if (visualEntity is IVisualEntity)
                {
                    RemoveBattleCharacter(visualEntity as IVisualEntity);
                }
                else if (visualEntity is IVisualMetaAgentEntity agent)
                {
                    mEntityToVisualEntityMap.Remove(agent.Entity);
                    VisualAgents.Remove(agent);
                }
                else if (visualEntity is IVisualWorldMapNodeEntity node)
                {
                    VisualNodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// Nothing world-map specific happens on action start or end; only the base event
        /// subscribers are notified.
        /// </summary>
        protected override void OnActionStarted()
        {
        }

        protected override void OnActionEnded()
        {
        }


        public void AddVisualNode(IVisualWorldMapNodeEntity visualEntity)
        {
            VisualNodes.Add(visualEntity);
            // The node's state is refreshed once it is in the collection.
            visualEntity.UpdateNodeState();
        }

        /// <summary>
        /// Mirrors the character setup: the scene type is initialized before agent.Initialize, and
        /// the skills view model after it. Adding the same agent entity twice throws at
        /// Dictionary.Add.
        /// </summary>
        public void AddAgent(IVisualMetaAgentEntity agent, ICharacterSceneTypeViewModel sceneTypeViewModel)
        {
            var skillsViewModel = new WorldMapSkillsViewModel(agent, Selection.ActiveEntity);
            sceneTypeViewModel.Initialize(agent);
            agent.Initialize(skillsViewModel, sceneTypeViewModel);

            skillsViewModel.Initialize();

            mEntityToVisualEntityMap.Add(agent.Entity, agent);

            VisualAgents.Add(agent);
        }

        public void OnStartResting()
        {
            // The null-conditional call makes this a no-op when nothing is subscribed;
            // OnEndResting works the same way.
            OnStartRestingEvent?.Invoke();
        }

        public void OnEndResting()
        {
            OnEndRestingEvent?.Invoke();
        }
    }
}
