/*
 * Abstract base for mission view models that links game entities to character view models and
 * exposes observable UI flags for binding. Subclasses sort incoming visual entities in AddEntity
 * and RemoveEntity and use AddBattleCharacter and RemoveBattleCharacter, which keep
 * mEntityToViewModelMap and PlayerBattleCharacters in step. Action start and end notifications go
 * to event subscribers first and then to the subclass hooks. StartMission shows the view through
 * the inherited visibility, EndMission only sets mMissionEnded, and Dispose disposes the player
 * characters and empties the entity map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels
{
    public abstract class AMissionViewModel : AVisibilityControllableViewModel, IMissionViewModel
    {
        public event Action OnActionStartEvent;
        public event Action OnActionEndEvent;

        #region Observable Properties

        /// <summary>
        /// Starts true, so the UI counts as disabled until something calls SetUIDisabled(false).
        /// </summary>
        private readonly ObservableBool mUIDisabled = new ObservableBool(true);
        private readonly ObservableBool mInActionIsBusy = new ObservableBool(false);
        private readonly ObservableBool mCinematicScopeEnabled = new ObservableBool(false);
        private readonly ObservableBool mTutorialWindowOpen = new ObservableBool(false);

        #endregion

        #region Entity to ViewModel Collections

        /// <summary>
        /// Holds every character added through AddBattleCharacter, player-controlled or not, while
        /// PlayerBattleCharacters holds only the player-controlled subset. This dictionary is also
        /// handed to each BattleSkillsViewModel built below.
        /// </summary>
        private readonly Dictionary<Entity, ICharacterViewModel> mEntityToViewModelMap = new Dictionary<Entity, ICharacterViewModel>();
        public IObservableCollection<ICharacterViewModel> PlayerBattleCharacters { get; } = new ObservableCollection<ICharacterViewModel>(new List<ICharacterViewModel>());

        #endregion
        private readonly IActiveTeam mActiveTeam;
        private readonly ICharacterViewModelFactory mCharacterViewModelFactory;
        protected readonly IUpdateDispatcher mUpdateDispatcher;

        protected readonly IVisualEntityRegistry mVisualEntityRegistry;
        protected bool mMissionEnded;

        protected readonly IGameworldInstance mGameworldInstance;

        private SelectedItemTargetsEvaluator mSelectedItemTargetsEvaluator;

        protected AMissionViewModel(IUpdateDispatcher dispatcher,
                                    IActiveTeam activeTeam,
                                    ISelection selection,
                                    IVisualEntityRegistry visualEntityRegistry,
                                    ICampaignViewModel campaignViewModel,
                                    ICharacterViewModelFactory characterViewModelFactory,
                                    IGameworldInstance gameworld)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            Selection = selection;
            mUpdateDispatcher = dispatcher;
            mCharacterViewModelFactory = characterViewModelFactory;
            mActiveTeam = activeTeam;
            mGameworldInstance = gameworld;
            mSelectedItemTargetsEvaluator = SelectedItemTargetsEvaluator.FromGameworldInstance(gameworld);

            CampaignViewModel = campaignViewModel;
        }

        public IObservableValue<bool> UIDisabled => mUIDisabled;

        public IObservableValue<bool> InActionIsBusy => mInActionIsBusy;

        public IObservableValue<bool> CinematicScopeEnabled => mCinematicScopeEnabled;

        public IObservableValue<bool> TutorialWindowOpen => mTutorialWindowOpen;

        public ISelection Selection { get; }
        public ICampaignViewModel CampaignViewModel { get; }
        public IUpdateDispatcher UpdateDispatcher => mUpdateDispatcher;

        /// <summary>
        /// External subscribers run before the subclass hook OnActionStarted.
        /// </summary>
        public void OnActionStart()
        {
            // An event with no subscribers is null, so the check avoids a NullReferenceException.
            if (OnActionStartEvent != null)
                OnActionStartEvent();
            OnActionStarted();
        }

        public void OnActionEnd()
        {
            if (OnActionEndEvent != null) 
                OnActionEndEvent();
            OnActionEnded();
        }

        public void SetUIDisabled(bool disabled)
        {
            mUIDisabled.Value = disabled;
        }

        public void SetInActionIsBusy(bool isBusy)
        {
            mInActionIsBusy.Value = isBusy;
        }

        public void SetCinematicScope(bool enabled)
        {
            mCinematicScopeEnabled.Value = enabled;
        }

        public void SetTutorialWindowOpen(bool isOpen)
        {
            mTutorialWindowOpen.Value = isOpen;
        }

        #region Visual Entity Handling

        /// <summary>
        /// Returns the battle character viewmodel registered for the given entity.
        /// Will return NULL if no viewmodel is registered for it.
        /// </summary>
        public ICharacterViewModel GetBattleCharacterViewModel(Entity entity)
        {
            if (entity == null)
            {
                return null;
            }

            return !mEntityToViewModelMap.ContainsKey(entity) ? null : mEntityToViewModelMap[entity];
        }

        public abstract void AddEntity(IGenericVisualEntity visualEntity);

        public abstract void RemoveEntity(IGenericVisualEntity visualEntity);

        #endregion

        /// <summary>
        /// Calls DisposeAll on the player character view models only; non-player view models are
        /// just dropped when the map is cleared. Overrides should call this after their own
        /// cleanup.
        /// </summary>
        public virtual void Dispose()
        {
            PlayerBattleCharacters.DisposeAll();
            mEntityToViewModelMap.Clear();
        }

        #region Battle Mission

        public abstract IBattleObjectivesViewModel BattleObjectives { get; }

        public abstract void RemoveAllVisualEntities(int targetId);

        #endregion



        #region Mission Start and End Handling

        public virtual void EndMission(bool hasWon)
        {
            mMissionEnded = true;
        }

        public virtual void StartMission()
        {
            Show();
        }

        #endregion

        protected abstract void OnActionStarted();

        protected abstract void OnActionEnded();

        #region Battle Char Add/Remove

        /// <summary>
        /// Hides the character and drops its map entry. Dictionary.Remove does nothing on a missing
        /// key, so calling this twice is harmless. The view model stays in PlayerBattleCharacters.
        /// </summary>
        protected void RemoveBattleCharacter(IVisualEntity character)
        {
            character.PropagateCharacterVisibility(VisualEntityVisibility.Invisible);
            mEntityToViewModelMap.Remove(character.Entity);
        }

        /// <summary>
        /// Re-adding a visual entity that is already in PlayerBattleCharacters returns its existing
        /// view model and restores its map entry instead of building a new set. A non-player
        /// character is not in that list, so adding its entity a second time reaches Dictionary.Add
        /// below, which throws ArgumentException on the duplicate key.
        /// </summary>
        protected ICharacterViewModel AddBattleCharacter(IVisualEntity character, ICharacterSceneTypeViewModel sceneTypeViewModel)
        {
            var existingViewModel = PlayerBattleCharacters.FirstOrDefault(c => c.VisualEntity == character);

            if (existingViewModel != null)
            {
                // The entry may be missing because RemoveBattleCharacter removes only the map
                // entry and leaves the list item in place.
                if (!mEntityToViewModelMap.ContainsKey(character.Entity))
                {
                    mEntityToViewModelMap.Add(character.Entity, existingViewModel);
                }

                return existingViewModel;
            }

            var characterViewModel = mCharacterViewModelFactory.CreateCharacterViewModel(character, mActiveTeam);
            var selectedItemViewModel = new SelectedItemViewModel(character, mGameworldInstance, Selection);

            var armor = new ArmorViewModel(character);
            var skillsViewModel = new BattleSkillsViewModel(character, Selection.ActiveEntity, mEntityToViewModelMap);
            var inventoryViewModel = new Inventory.InventoryViewModel(mVisualEntityRegistry, character, mGameworldInstance.MetaSystemsContext.InventorySystem);
            var entityViewModel = new EntityViewModel(character);

            // The scene-type view model is initialized before it is passed to
            // character.Initialize. The skills view model is initialized only after the character
            // has received it.
            sceneTypeViewModel.Initialize(character);

            character.Initialize(characterViewModel, selectedItemViewModel, armor, skillsViewModel, sceneTypeViewModel, inventoryViewModel, entityViewModel, Selection.IsBusy);

            skillsViewModel.Initialize();

            var controlComponent = character.Entity.GetComponent<ControlComponent>();
            // Counts as a player character if it has IsPlayerAgentComponent, or if it has a
            // ControlComponent that is not AI-controlled. An entity with neither component is
            // treated as non-player and goes only into the map.
            if (character.Entity.HasComponent<IsPlayerAgentComponent>() || (controlComponent != null && !controlComponent.IsAIControlled))
            {
                PlayerBattleCharacters.Add(characterViewModel);
            }

            mEntityToViewModelMap.Add(character.Entity, characterViewModel);

            return characterViewModel;
        }

        /// <summary>
        /// Team membership takes precedence over faction membership. Returns null when the entity
        /// has neither component.
        /// </summary>
        protected IEntityGroup GetEntityGroup(IGenericVisualEntity visualEntity)
        {
            var entity = visualEntity.Entity;

            if(entity.TryGetComponent<TeamComponent>(out var teamComponent))
            {
                return teamComponent.Team;
            }

            if (entity.TryGetComponent<Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components.FactionMemberComponent>(out var factionComponent))
            {
                return factionComponent.Faction;
            }

            return null;
        }

        #endregion
    }
}
