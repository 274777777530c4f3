/*
 * Keeps a client-side, data-bindable snapshot of one character: health, rage, suspicion, action
 * points, hydration, immune system, natural armor, afflictions, status effects, stealth and
 * overwatch flags, targetability and chance to hit. The constructor fills what it can read
 * directly from the passed components, then hands the current and maximum observables to the base
 * class's AddObservable under agent status value ids. After that, the Update and Set methods
 * overwrite single values or rebuild the id lists when game state changes; this class never calls
 * them on its own. The properties hand out the same observable instances for the object's whole
 * life, so bindings made once keep seeing later updates.
 */
namespace RENSAREN.Client.Mission.State
{
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Core.Compatibility.Components;

    [SavegameRuntimeAddedComponent]
    public class CharacterVisualStateComponent : AVisualStateComponent, ICharacterVisualStateComponent,
        IGameplayPropertiesRelatedValueUpdater
    {
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentHealth = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentRage = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentSuspicion = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableCollection<int> mAfflictionIds = new ObservableCollection<int>(
            new System.Collections.Generic.List<int>());
        [IgnoreInSavegame]
        private readonly ObservableInt mHealthState = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mConsciousnessState = new ObservableInt();
        /// <summary>
        /// Kept only so UpdateGameplayPropertiesRelatedValues can read it again later. The
        /// activatable flag is copied rather than derived live, so it goes stale until that method
        /// is called again.
        /// </summary>
        [IgnoreInSavegame]
        private readonly GameplayPropertiesComponent mGameplayPropertiesComponent;
        [IgnoreInSavegame]
        private readonly ObservableBool mIsActivatable = new ObservableBool(false);
        [IgnoreInSavegame]
        private readonly ObservableBool mIsInStealthMode = new ObservableBool();
        [IgnoreInSavegame]
        private readonly ObservableBool mIsInOverwatch = new ObservableBool();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaximalHealth = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaximumRage = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaximumSuspicion = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxMovementActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxRestingActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxStandardActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMovementActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mRestingActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mStandardActions = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentHydrationLevel = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxHydrationLevel = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mHydrationState = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableFloat mNaturalArmor = new ObservableFloat();
        [IgnoreInSavegame]
        private readonly ObservableCollection<int> mStatusEffects = new ObservableCollection<int>(
            new System.Collections.Generic.List<int>());
        [IgnoreInSavegame]
        private readonly ObservableInt mCharacterMaxHealth = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentImmuneSystem = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableBool mIsTargetable = new ObservableBool();
        /// <summary>
        /// Holds the chance to hit as last pushed through SetCurrentCth; nothing else in this class
        /// writes it.
        /// </summary>
        [IgnoreInSavegame]
        private readonly ObservableFloat mCurrentCth = new ObservableFloat();

        /// <summary>
        /// healthStateComponent and consciousnessState are dereferenced without a check, so they
        /// must be non-null. thirstStateComponent, afflictionComponents and statusEffects may be
        /// null.
        /// </summary>
        public CharacterVisualStateComponent(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueContainer statusValueContainer,
            GameplayPropertiesComponent gameplayPropertiesComponent,
            System.Collections.Generic.List<AfflictionStateComponent> afflictionComponents,
            System.Collections.Generic.List<StatusEffectComponent> statusEffects,
            HealthStateComponent healthStateComponent, ConsciousnessStateComponent consciousnessState,
            bool isInStealthMode,
            ThirstStateComponent thirstStateComponent, bool isInOverwatch) : base(statusValueContainer)
        {
            // Must be assigned before the next call, which dereferences it. If the order were
            // reversed, construction would throw a NullReferenceException.
            mGameplayPropertiesComponent = gameplayPropertiesComponent;

            UpdateGameplayPropertiesRelatedValues();
            UpdateAfflictionStateRelatedValues(afflictionComponents);
            UpdateStatusEffects(statusEffects);
            UpdateHealthState(healthStateComponent.CurrentState);
            UpdateConsciousnessState(consciousnessState.CurrentState);
            // Characters without a thirst component skip this step, so the hydration state is not
            // written at all during construction.
            if (thirstStateComponent != null)
            {
                UpdateHydrationState(thirstStateComponent.CurrentState);
            }

            mIsInStealthMode.Value = isInStealthMode;
            mIsInOverwatch.Value = isInOverwatch;
            // Health is paired with mMaximalHealth as its maximum, while CharacterMaxHealth is
            // registered separately as a single value with no maximum.
            AddObservable(GameLogicIDs.AgentStatusValues.Health, mCurrentHealth, mMaximalHealth);
            AddObservable(GameLogicIDs.AgentStatusValues.CharacterMaxHealth,
                mCharacterMaxHealth);

            AddObservable(GameLogicIDs.AgentStatusValues.Rage, mCurrentRage,
                mMaximumRage);
            AddObservable(GameLogicIDs.AgentStatusValues.SuspicionLevel, mCurrentSuspicion,
                mMaximumSuspicion);
            AddObservable(GameLogicIDs.AgentStatusValues.StandardActions, mStandardActions,
                mMaxStandardActions);
            AddObservable(GameLogicIDs.AgentStatusValues.MovementActions, mMovementActions,
                mMaxMovementActions);
            AddObservable(GameLogicIDs.AgentStatusValues.RestingActions, mRestingActions,
                mMaxRestingActions);
            AddObservable(GameLogicIDs.AgentStatusValues.Hydration, mCurrentHydrationLevel,
                mMaxHydrationLevel);
            AddObservable(GameLogicIDs.AgentStatusValues.ImmuneSystem, mCurrentImmuneSystem);

            // Natural armor reuses the item ArmorProtection id, but as a float observable with no
            // maximum and no modifier collection.
            AddObservable(GameLogicIDs.ItemStatusValues.ArmorProtection, mNaturalArmor);


            // Set explicitly so that a new character starts non-targetable until SetTargetable is
            // called.
            mIsTargetable.Value = false;
        }

        public IObservableValue<int> CurrentHealth => mCurrentHealth;

        public IObservableValue<int> StandardActions => mStandardActions;

        public IObservableValue<int> MaxStandardActions => mMaxStandardActions;

        public IObservableValue<int> MovementActions => mMovementActions;

        public IObservableValue<int> MaxMovementActions => mMaxMovementActions;

        public IObservableValue<int> RestingActions => mRestingActions;

        public IObservableValue<int> MaxRestingActions => mMaxRestingActions;

        public IObservableValue<bool> IsActivatable => mIsActivatable;

        public IObservableValue<int> CurrentSuspicion => mCurrentSuspicion;

        public IObservableValue<int> MaximumSuspicion => mMaximumSuspicion;

        public IObservableValue<int> MaximumHealth => mMaximalHealth;

        public IObservableValue<int> HealthState => mHealthState;

        public IObservableValue<int> ConsciousnessState => mConsciousnessState;

        public IObservableValue<bool> IsInStealthMode => mIsInStealthMode;

        public IObservableValue<bool> IsInOverwatch => mIsInOverwatch;

        public IObservableValue<int> CharacterMaxHealth => mCharacterMaxHealth;

        /// <summary>
        /// Besides writing Value through the IsTargetable property, this is the only way to change
        /// the flag after construction.
        /// </summary>
        public void SetTargetable(bool value)
        {
            mIsTargetable.Value = value;
        }

        /// <summary>
        /// True only when the component is activatable and not ignored in target selection. For
        /// example, IsActivatable true with IgnoredInTargetSelection true gives false.
        /// </summary>
        public void UpdateGameplayPropertiesRelatedValues()
        {
            mIsActivatable.Value = mGameplayPropertiesComponent.IsActivatable &&
                                   !mGameplayPropertiesComponent.IgnoredInTargetSelection;
        }

        public void UpdateAfflictionStateRelatedValues(
            System.Collections.Generic.List<AfflictionStateComponent> afflictionComponents)
        {
            // The same collection instance is cleared and refilled rather than replaced, because
            // the field is readonly and AfflictionIds hands this instance to bindings. A null list
            // leaves it empty, and duplicate ids are kept as given.
            mAfflictionIds.Clear();
            if (afflictionComponents != null)
            {
                foreach (var afflictionState in afflictionComponents)
                {
                    mAfflictionIds.Add(afflictionState.AfflictionId);
                }
            }
        }

        /// <summary>
        /// Overrides the base method with the same clear-and-refill rule: a null list leaves the
        /// collection empty, and each component adds its Id in list order.
        /// </summary>
        public override void UpdateStatusEffects(System.Collections.Generic.List<StatusEffectComponent> statusEffects)
        {
            mStatusEffects.Clear();
            if (statusEffects != null)
            {
                foreach (var statusEffect in statusEffects)
                {
                    mStatusEffects.Add(statusEffect.Id);
                }
            }
        }

        /// <summary>
        /// A null state is written as 0, so a state definition whose Id is 0 cannot be told apart
        /// from having no state.
        /// </summary>
        public void UpdateHealthState(IStateDefinition currentState)
        {
            if(currentState != null)
            {
                mHealthState.Value = currentState.Id;
            }
            else
            {
                mHealthState.Value = 0;
            }
        }

        /// <summary>
        /// Follows the same null-to-0 rule as UpdateHealthState. After construction this is the
        /// only place the hydration state is written, so it must be called to fill the state for
        /// characters built without a thirst component.
        /// </summary>
        public void UpdateHydrationState(IStateDefinition currentState)
        {
            if (currentState != null)
            {
                mHydrationState.Value = currentState.Id;
            }
            else
            {
                mHydrationState.Value = 0;
            }
        }

        /// <summary>
        /// Follows the same null-to-0 rule as UpdateHealthState, applied to the consciousness
        /// state.
        /// </summary>
        public void UpdateConsciousnessState(IStateDefinition currentState)
        {
            if(currentState != null)
            {
                mConsciousnessState.Value = currentState.Id;
            }
            else
            {
                mConsciousnessState.Value = 0;
            }
        }

        public void UpdateIsInStealthMode(bool isInStealthMode)
        {
            mIsInStealthMode.Value = isInStealthMode;
        }

        public void UpdateIsInOverwatchMode(bool isInOverwatch)
        {
            mIsInOverwatch.Value = isInOverwatch;
        }

        /// <summary>
        /// Stores the value as given, with no clamping or rounding; CurrentCth returns this same
        /// observable.
        /// </summary>
        public void SetCurrentCth(float sourceWorkspaceChanceForSuccess)
        {
            mCurrentCth.Value = sourceWorkspaceChanceForSuccess;
        }

        /// <summary>
        /// Unlike the interface-typed properties above, these return the concrete observable types,
        /// so a holder can also write Value directly and bypass the Set and Update methods.
        /// </summary>
        public ObservableFloat CurrentCth => mCurrentCth;

        public ObservableBool IsTargetable => mIsTargetable;

        public ObservableInt CurrentImmuneSystem => mCurrentImmuneSystem;

        public ObservableFloat NaturalArmor => mNaturalArmor;

        public ObservableInt CurrentHydrationLevel => mCurrentHydrationLevel;

        public ObservableInt MaxHydrationLevel => mMaxHydrationLevel;

        public ObservableInt HydrationState => mHydrationState;

        /// <summary>
        /// Both collections are rebuilt in place by the Update methods, so a binding taken once
        /// stays valid.
        /// </summary>
        public IObservableCollection<int> AfflictionIds => mAfflictionIds;

        public IObservableCollection<int> StatusEffects => mStatusEffects;

        public IObservableValue<int> CurrentRage => mCurrentRage;

        public IObservableValue<int> MaximumRage => mMaximumRage;
    }
}
