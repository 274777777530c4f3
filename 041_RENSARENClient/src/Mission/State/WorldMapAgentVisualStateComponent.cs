/*
 * Supplies world-map agents with observable action counts for data binding and serves as an
 * ICharacterVisualStateComponent. The constructor registers standard, movement and resting
 * actions, each with a current and a maximum observable and no modifier collection. Health, health
 * state, stealth, overwatch and activatable values are exposed, but this class never registers or
 * writes them, so they keep their construction values.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Mission.State
{
    [SavegameRuntimeAddedComponent]
    public class WorldMapAgentVisualStateComponent : AVisualStateComponent, ICharacterVisualStateComponent
    {
        /// <summary>
        /// None of these observables is saved with the component; each is created fresh when the
        /// component is constructed.
        /// </summary>
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentHealth = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mHealthState = new ObservableInt();
        /// <summary>
        /// This starts true, so the agent reads as activatable; stealth and overwatch start false.
        /// </summary>
        [IgnoreInSavegame]
        private readonly ObservableBool mIsActivatable = new ObservableBool(true);
        [IgnoreInSavegame]
        private readonly ObservableBool mIsInStealthMode = new ObservableBool(false);
        [IgnoreInSavegame]
        private readonly ObservableBool mIsInOverwatch = new ObservableBool(false);
        [IgnoreInSavegame]
        private readonly ObservableInt mMaximalHealth = new ObservableInt();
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

        public WorldMapAgentVisualStateComponent(StatusValueContainer statusValueContainer) :
         base(statusValueContainer)
        {

            // The modifier argument is null and the last argument false, unlike the weapon
            // component, which passes true and a modifier collection for every id.
            AddObservable(GameLogicIDs.AgentStatusValues.StandardActions, mStandardActions, mMaxStandardActions, null, false);
            AddObservable(GameLogicIDs.AgentStatusValues.MovementActions, mMovementActions, mMaxMovementActions, null, false);
            AddObservable(GameLogicIDs.AgentStatusValues.RestingActions, mRestingActions, mMaxRestingActions, null, false);
        }

        /// <summary>
        /// This returns the field instance itself, so a binding holds the same observable for the
        /// component's whole lifetime.
        /// </summary>
        public IObservableValue<int> CurrentHealth
        {
            get
            {
                return mCurrentHealth;
            }
        }

        /// <summary>
        /// Each count sits beside its maximum; both come from the same AddObservable registration
        /// in the constructor.
        /// </summary>
        public IObservableValue<int> StandardActions
        {
            get { return mStandardActions; }
        }
        public IObservableValue<int> MaxStandardActions
        {
            get { return mMaxStandardActions; }
        }
        public IObservableValue<int> MovementActions
        {
            get { return mMovementActions; }
        }
        public IObservableValue<int> MaxMovementActions
        {
            get { return mMaxMovementActions; }
        }
        public IObservableValue<int> RestingActions
        {
            get { return mRestingActions; }
        }
        public IObservableValue<int> MaxRestingActions
        {
            get { return mMaxRestingActions; }
        }

        public IObservableValue<bool> IsActivatable { get { return mIsActivatable; } }

        public IObservableValue<int> MaximumHealth
        {
            get { return mMaximalHealth; }
        }

        /// <summary>
        /// HealthState is a plain int observable; this class defines no meaning for its values.
        /// </summary>
        public IObservableValue<int> HealthState { get { return mHealthState; } }

        public IObservableValue<bool> IsInStealthMode
        {
            get { return mIsInStealthMode; }
        }

        public IObservableValue<bool> IsInOverwatch
        {
            get { return mIsInOverwatch; }
        }

        public IObservableValue<int> CurrentSuspicion
        {
            get { throw new NotImplementedException("NO NO NO NO!"); }
        }

        public IObservableValue<int> MaximumSuspicion
        {
            get { throw new NotImplementedException("NO NO NO NO!"); }
        }
    }
}
