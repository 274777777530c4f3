namespace RENSAREN.Client.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.RENSAREN.ServerClientCommons;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.Unity.NGUI.DataBinding;

    using Mission.State;
    using Selection;
    using UserInterface.ViewModels.Common;
    using Visualization;

    using RENSAREN.UnityCommons;

    /// <summary>
    /// Binding class for one character of the campaign game. The status values come straight from
    /// the entity's CharacterVisualStateComponent; markers, previews, awareness and control flags
    /// are held here and follow the selection.
    /// </summary>
    public class CharacterViewModel : AScreenshotModeAware, ICharacterViewModel
    {
        private readonly ObservableBool mPreviewChanceForSuccessVisibility = new ObservableBool(false);
        private readonly ObservableBool mSelectionMarkerVisibility = new ObservableBool(false);
        private readonly ObservableBool mEnemyMarkerVisibility = new ObservableBool(false);
        private readonly ObservableBool mAllyTargetMarkerVisibility = new ObservableBool(false);
        private readonly ObservableBool mIsDeadOrUnconsciousOrShock = new ObservableBool(false);
        private readonly ObservableBool mIsControlledByMyPlayer = new ObservableBool(false);
        private readonly ObservableBool mIsCharacterVisible = new ObservableBool(false);
        private readonly ObservableString mAwarenessStateName = new ObservableString();
        private readonly ObservableInt mAwarenessStateId = new ObservableInt();
        private readonly ObservableBool mSeesEntityOnPath = new ObservableBool(false);
        private readonly ObservableBool mHearsEntityOnPath = new ObservableBool(false);
        private readonly ObservableBool mHearsEntity = new ObservableBool(false);
        private readonly ObservableInt mCurrentRelationshipToMercs = new ObservableInt();

        private readonly ObservableCollection<IAfflictionViewModel> mAfflictions =
            new ObservableCollection<IAfflictionViewModel>(new List<IAfflictionViewModel>());
        private readonly ObservableCollection<IPerkViewModel> mPerks =
            new ObservableCollection<IPerkViewModel>(new List<IPerkViewModel>());
        private readonly ObservableCollection<IStatusEffectViewModel> mStatusEffects =
            new ObservableCollection<IStatusEffectViewModel>(new List<IStatusEffectViewModel>());

        private readonly BindingRepository mBindings = new BindingRepository();

        private readonly Entity mEntity;
        private readonly CharacterVisualStateComponent mVisualState;
        private readonly IActiveEntity mActiveEntity;
        private readonly ISelection mSelection;
        private readonly TeamInfoComponent mTeamInfoComponent;
        private readonly EntityAllianceResolver mEntityAllianceResolver;

        private EvaluatedSkillPreview mSkillPreview;
        private bool mInAction;
        private bool mHiddenForGood;

        /// <summary>
        /// Every character with health and consciousness states carries a
        /// CharacterVisualStateComponent, so the status values are read from it without a check.
        /// </summary>
        /// <param name="visualEntity">Reference to visualized character.</param>
        /// <param name="activeEntity">The selection's active entity.</param>
        /// <param name="selection">The selection, for targets, control and static data.</param>
        /// <param name="teamInfoComponent">Team relations of the mission.</param>
        /// <param name="entityAllianceResolver">Decides whether the active entity and this character are allies.</param>
        public CharacterViewModel(IVisualEntity visualEntity, IActiveEntity activeEntity, ISelection selection,
            TeamInfoComponent teamInfoComponent, EntityAllianceResolver entityAllianceResolver)
        {
            VisualEntity = visualEntity;
            mEntity = visualEntity.Entity;
            mVisualState = mEntity.GetComponent<CharacterVisualStateComponent>();
            mActiveEntity = activeEntity;
            mSelection = selection;
            mTeamInfoComponent = teamInfoComponent;
            mEntityAllianceResolver = entityAllianceResolver;
            CharacterName = visualEntity.DisplayName;

            mIsCharacterVisible.Value = visualEntity.Visibility != VisualEntityVisibility.Invisible;

            // Perks do not change during a mission, so they are read once here.
            foreach (var perk in mEntity.GetComponents<PerkComponent>())
            {
                mPerks.Add(new PerkViewModel(mEntity, perk, mSelection.StaticData));
            }

            AwarenessStateComponent awareness;
            if (mEntity.TryGetComponent(out awareness) && awareness.CurrentState != null)
            {
                UpdateAwarenessState(awareness.CurrentState.Id);
            }

            // The incapacitated flag follows the visual health and consciousness states, so it
            // changes when the visualization shows it and not ahead of it.
            mBindings.MultiBind<int, int, bool>(mVisualState.HealthState, mVisualState.ConsciousnessState,
                value => mIsDeadOrUnconsciousOrShock.Value = value,
                (healthState, consciousnessState) => healthState == GameLogicIDs.States.Dead ||
                                                     healthState == GameLogicIDs.States.Shock ||
                                                     consciousnessState == GameLogicIDs.States.Unconscious);
            // The visual state lists affliction and status effect ids; each id gets a view model
            // of the entity's component with that id, removed again with the id.
            mBindings.BindHierarchical<int, IAfflictionViewModel>(mVisualState.AfflictionIds, AddAffliction,
                (id, affliction) => mAfflictions.Remove(affliction));
            mBindings.BindHierarchical<int, IStatusEffectViewModel>(mVisualState.StatusEffects, AddStatusEffect,
                (id, statusEffect) => mStatusEffects.Remove(statusEffect));
            mBindings.Initialize();

            UpdateIsCharacterControllableByMe();
            UpdateRelationshipToMercs();
            UpdateMarkers();

            // Must be removed in Dispose, or the selection keeps this view model alive.
            mActiveEntity.OnActiveEntityChanged += OnSelectionChanged;
            mSelection.CurrentTarget.OnTargetChanged += OnSelectionChanged;
        }

        #region Observable Properties

        public IObservableValue<int> CurrentHealth => mVisualState.CurrentHealth;
        public IObservableValue<int> MaximumHealth => mVisualState.MaximumHealth;
        public IObservableValue<int> CharacterMaxHealth => mVisualState.CharacterMaxHealth;
        public IObservableValue<float> NaturalArmor => mVisualState.NaturalArmor;
        public IObservableValue<int> CurrentHydrationLevel => mVisualState.CurrentHydrationLevel;
        public IObservableValue<int> MaxHydrationLevel => mVisualState.MaxHydrationLevel;
        public IObservableValue<int> HydrationState => mVisualState.HydrationState;
        public IObservableValue<int> CurrentRage => mVisualState.CurrentRage;
        public IObservableValue<int> MaximumRage => mVisualState.MaximumRage;
        public IObservableValue<int> CurrentImmuneSystem => mVisualState.CurrentImmuneSystem;
        public IObservableValue<int> CurrentSuspicion => mVisualState.CurrentSuspicion;
        public IObservableValue<int> MaximumSuspicion => mVisualState.MaximumSuspicion;
        public IObservableValue<int> HealthState => mVisualState.HealthState;
        public IObservableValue<int> ConsciousnessState => mVisualState.ConsciousnessState;
        public IObservableValue<bool> IsInStealthMode => mVisualState.IsInStealthMode;
        public IObservableValue<bool> IsInOverwatch => mVisualState.IsInOverwatch;
        public IObservableValue<int> StandardActions => mVisualState.StandardActions;
        public IObservableValue<int> MaxStandardActions => mVisualState.MaxStandardActions;
        public IObservableValue<bool> IsTargetable => mVisualState.IsTargetable;
        public IObservableValue<float> CurrentCth => mVisualState.CurrentCth;

        public IObservableValue<bool> PreviewChanceForSuccessVisibility => mPreviewChanceForSuccessVisibility;
        public IObservableValue<bool> SelectionMarkerVisibility => mSelectionMarkerVisibility;
        public IObservableValue<bool> EnemyMarkerVisibility => mEnemyMarkerVisibility;
        public IObservableValue<bool> AllyTargetMarkerVisibility => mAllyTargetMarkerVisibility;
        public IObservableValue<bool> IsDeadOrUnconsciousOrShock => mIsDeadOrUnconsciousOrShock;
        public IObservableValue<bool> IsControlledByMyPlayer => mIsControlledByMyPlayer;
        public IObservableValue<bool> IsCharacterVisible => mIsCharacterVisible;
        public IObservableValue<string> AwarenessStateName => mAwarenessStateName;
        public IObservableValue<int> AwarenessStateId => mAwarenessStateId;
        public IObservableValue<bool> SeesEntityOnPath => mSeesEntityOnPath;
        public IObservableValue<bool> HearsEntityOnPath => mHearsEntityOnPath;
        public IObservableValue<bool> HearsEntity => mHearsEntity;

        /// <summary>
        /// Id of the Relationship this character's team has to the player's mercenaries.
        /// </summary>
        public IObservableValue<int> CurrentRelationshipToMercs => mCurrentRelationshipToMercs;

        public IObservableCollection<IAfflictionViewModel> Afflictions => mAfflictions;
        public IObservableCollection<IPerkViewModel> Perks => mPerks;
        public IObservableCollection<IStatusEffectViewModel> StatusEffects => mStatusEffects;

        #endregion

        public IVisualEntity VisualEntity { get; }

        public string CharacterName { get; }

        /// <summary>
        /// A preview with a chance below zero is a failed evaluation and shows no chance.
        /// </summary>
        public void SetSkillPreview(EvaluatedSkillPreview skillPreview)
        {
            mSkillPreview = skillPreview;
            UpdateMarkers();
        }

        public void UnsetSkillPreview()
        {
            mSkillPreview = null;
            UpdateMarkers();
        }

        public void UpdateSeesEntityOnPath(bool seesEntity)
        {
            mSeesEntityOnPath.Value = seesEntity;
        }

        public void UpdateHearsEntityOnPath(bool hearsEntity)
        {
            mHearsEntityOnPath.Value = hearsEntity;
        }

        public void UpdateHearedByActivity(bool hearsEntity)
        {
            mHearsEntity.Value = hearsEntity;
        }

        /// <summary>
        /// The name is the id's short GameLogicIDs name, e.g. "Alarmed".
        /// </summary>
        public void UpdateAwarenessState(int stateId)
        {
            mAwarenessStateId.Value = stateId;
            mAwarenessStateName.Value = GameLogicIDs.GetShortPropertyName(stateId);
        }

        public void UpdateIsCharacterControllableByMe()
        {
            mIsControlledByMyPlayer.Value = mSelection.IsControlledByMyPlayer(mEntity);
        }

        /// <summary>
        /// A character hidden because it died stays hidden; any other hide lasts until the next
        /// visibility update.
        /// </summary>
        public void Hide(bool died)
        {
            mHiddenForGood = mHiddenForGood || died;
            mIsCharacterVisible.Value = false;
            UpdateMarkers();
        }

        /// <summary>
        /// Markers and the chance preview stay hidden while an action plays.
        /// </summary>
        public void OnActionStart()
        {
            mInAction = true;
            UpdateMarkers();
        }

        /// <summary>
        /// Control and team relations can change through an action, so both are read again here.
        /// </summary>
        public void OnActionEnd()
        {
            mInAction = false;
            UpdateIsCharacterControllableByMe();
            UpdateRelationshipToMercs();
            UpdateMarkers();
        }

        public void UpdateCharacterVisibility(bool isVisible)
        {
            mIsCharacterVisible.Value = isVisible && !mHiddenForGood;
            UpdateMarkers();
        }

        public override void ToggleScreenshotMode()
        {
            base.ToggleScreenshotMode();
            UpdateMarkers();
        }

        /// <summary>
        /// Unhooks the selection events and releases the bindings and the perk view models.
        /// </summary>
        public void Dispose()
        {
            mActiveEntity.OnActiveEntityChanged -= OnSelectionChanged;
            mSelection.CurrentTarget.OnTargetChanged -= OnSelectionChanged;
            mBindings.Dispose();

            foreach (var perk in mPerks.OfType<IDisposable>())
            {
                perk.Dispose();
            }

            mPerks.Clear();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateRelationshipToMercs();
            UpdateMarkers();
        }

        /// <summary>
        /// Returns null for an id whose component the entity no longer has, so no view model is
        /// added for it.
        /// </summary>
        private IAfflictionViewModel AddAffliction(int afflictionId, BindingRepository bindings)
        {
            var affliction = mEntity.GetComponents<AfflictionStateComponent>().FirstOrDefault(a => a.AfflictionId == afflictionId);
            if (affliction == null)
                return null;

            var viewModel = new AfflictionViewModel(mEntity, affliction);
            mAfflictions.Add(viewModel);
            return viewModel;
        }

        private IStatusEffectViewModel AddStatusEffect(int statusEffectId, BindingRepository bindings)
        {
            var statusEffect = mEntity.GetComponents<StatusEffectComponent>().FirstOrDefault(s => s.Id == statusEffectId);
            if (statusEffect == null)
                return null;

            var viewModel = new StatusEffectViewModel(mEntity, statusEffect);
            mStatusEffects.Add(viewModel);
            return viewModel;
        }

        /// <summary>
        /// The first member the player controls stands for the mercenaries; with no such member
        /// the last value stays. Without a team relation the factions decide.
        /// </summary>
        private void UpdateRelationshipToMercs()
        {
            var merc = mSelection.FirstOwnedMember;
            if (merc == null)
                return;

            var relationship = mTeamInfoComponent.RelationshipTo(mEntity, merc);
            if (relationship == null)
            {
                relationship = mEntity.IsFactionAllyTo(merc) ? Relationship.AllyRelationship
                    : mEntity.IsFactionEnemyTo(merc) ? Relationship.EnemyRelationship
                    : Relationship.NeutralRelationship;
            }

            mCurrentRelationshipToMercs.Value = relationship.Id;
        }

        /// <summary>
        /// The selection marker shows on the active character, a target marker on the current
        /// target of another character: the ally marker when the two are allied, else the enemy
        /// marker. Nothing shows in screenshot mode, during an action or while hidden.
        /// </summary>
        private void UpdateMarkers()
        {
            var shown = !InScreenshotMode && !mInAction && !mHiddenForGood && mIsCharacterVisible.Value;
            var activeEntity = mActiveEntity.Entity;
            var isTarget = shown && activeEntity != null && activeEntity != mEntity &&
                           mSelection.CurrentTarget.Entity == mEntity;
            var isAlly = isTarget && mEntityAllianceResolver.AreEntitiesAllied(activeEntity, mEntity);

            mSelectionMarkerVisibility.Value = shown && activeEntity == mEntity;
            mAllyTargetMarkerVisibility.Value = isAlly;
            mEnemyMarkerVisibility.Value = isTarget && !isAlly;
            mPreviewChanceForSuccessVisibility.Value = shown && mSkillPreview != null &&
                                                       mSkillPreview.ChanceForSuccess >= 0f;
        }
    }
}
