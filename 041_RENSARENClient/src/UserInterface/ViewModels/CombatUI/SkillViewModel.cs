/*
 * Exposes one skill to the combat UI and keeps two flags current: whether its requirements are met
 * and whether it is enabled for input. Static values such as name, costs and damage are copied
 * once from the skill data. Both flags are recomputed whenever an action or movement completes or
 * the turn changes, and IsEnabled is also recomputed when an input-enabled message arrives. Turn
 * slots are either given directly or obtained later from the entity manager once it reports them
 * initialized. ToggleActivation hands the runtime and static data to the selection callback, and
 * Dispose removes all subscriptions.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class SkillViewModel : ISkillViewModel
    {
        /// <summary>
        /// Held only until turn slots are initialized and set to null afterwards; the turn-slots
        /// constructor never sets it.
        /// </summary>
        private IVisualEntityManager mEntityManager;
        private readonly RuntimeSkillData mRuntimeData;
        private readonly Action<RuntimeSkillData, ISkillData> mSelectSkill;
        private readonly int mOwningAgentId;
        /// <summary>
        /// Null until SetTurnSlots runs, which in the entity-manager path happens only after the
        /// initialization event.
        /// </summary>
        private ITurnSlots mTurnSlots;
        private readonly bool mIsOwn;
        private readonly ObservableInt mRageCosts;
        private readonly ObservableInt mDamage;
        private readonly ObservableInt mCriticalDamage;
        private readonly ObservableInt mAttackRange;
        private readonly ObservableBool mIsEnabled;
        private readonly ObservableBool mAreRequirementsFullfilled;
        private readonly string mName;
        private readonly string mDescription;
        private readonly string mIcon;
        private bool mIsInputEnabled;
        private readonly ISkillData mStaticData;
        private readonly ObservableRuntimeSkillData mObservableRuntimeSkillData;
        public ulong Id { get { return mStaticData.Id; } }

        /// <summary>
        /// Used when turn slots already exist: subscribes to turn changes right after the shared
        /// setup.
        /// </summary>
        public SkillViewModel(ISkillData staticData, 
            RuntimeSkillData runtimeData, 
            Action<RuntimeSkillData, ISkillData> selectSkill, 
            bool isOwn, 
            int owningAgentId,
            ITurnSlots turnSlots,
            ObservableRuntimeSkillData observableRuntimeSkillData)
            : this(staticData, runtimeData, selectSkill, isOwn, owningAgentId, observableRuntimeSkillData)
        {
            SetTurnSlots(turnSlots);
        }

        /// <summary>
        /// Used when turn slots may not exist yet: the subscription is deferred until the entity
        /// manager raises OnTurnSlotsInitialized.
        /// </summary>
        public SkillViewModel(ISkillData staticData,
            RuntimeSkillData runtimeData,
            Action<RuntimeSkillData, ISkillData> selectSkill,
            bool isOwn,
            int owningAgentId,
            IVisualEntityManager entityManager,
            ObservableRuntimeSkillData observableRuntimeSkillData)
            : this(staticData, runtimeData, selectSkill, isOwn, owningAgentId, observableRuntimeSkillData)
        {
            mEntityManager = entityManager;
            entityManager.OnTurnSlotsInitialized += OnTurnSlotsInitialized;
        }

        private SkillViewModel(ISkillData staticData,
            RuntimeSkillData runtimeData,
            Action<RuntimeSkillData, ISkillData> selectSkill,
            bool isOwn,
            int owningAgentId,
            ObservableRuntimeSkillData observableRuntimeSkillData)
        {
            mObservableRuntimeSkillData = observableRuntimeSkillData;
            mStaticData = staticData;
            mRuntimeData = runtimeData;
            mSelectSkill = selectSkill;
            mOwningAgentId = owningAgentId;
            mIsOwn = isOwn;
            mIcon = staticData.Icon;
            mName = staticData.Name;
            mDescription = staticData.Description;
            mRageCosts = new ObservableInt(staticData.AetherCosts);
            mDamage = new ObservableInt(staticData.Damage);
            mCriticalDamage = new ObservableInt(staticData.CriticalDamage);
            mAttackRange = new ObservableInt(staticData.AttackRange);
            // Must be set before mIsEnabled is created, because GetSkillEnabled reads it. Skills
            // therefore start enabled for input until an InputEnabledMessage says otherwise.
            mIsInputEnabled = true;
			mIsEnabled = new ObservableBool(GetSkillEnabled());
            mAreRequirementsFullfilled = new ObservableBool(GetRequirementsFullfilled());

            MissionInstance.Messaging.Register<CompletedActionMessage>(OnActivityCompleted);
            MissionInstance.Messaging.Register<CompletedMovementMessage>(OnMovementCompleted);
            MissionInstance.Messaging.Register<InputEnabledMessage>(OnInputEnabledChanged);
        }

        private void SetTurnSlots(ITurnSlots turnSlots)
        {
            mTurnSlots = turnSlots;
            mTurnSlots.OnTurnChanged += OnTurnChanged;
        }

        private void OnTurnSlotsInitialized(object sender, EventArgs e)
        {
            // The handler runs once: it detaches itself, takes the now available turn slots and
            // drops the manager reference.
            mEntityManager.OnTurnSlotsInitialized -= OnTurnSlotsInitialized;
            SetTurnSlots(mEntityManager.TurnSlots);
            mEntityManager = null;
        }

        public bool IsAvailable
        {
            get
            {
                return mRuntimeData.IsAetherShellAvailable(mOwningAgentId);
            }
        }

        private bool GetRequirementsFullfilled()
        {
            // Short-circuits on IsOwn, so for a skill of another ship IsSkillActivatable is never
            // called and the result is always false. This also keeps IsEnabled false for those
            // skills.
            return IsOwn && mRuntimeData.IsSkillActivatable(mOwningAgentId);
        }

        private void OnInputEnabledChanged(InputEnabledMessage message)
        {
            mIsInputEnabled = message.IsEnabled;
            // Input state feeds only IsEnabled, so requirements are not recomputed here.
            UpdateSkillAvailability();
        }

        private void OnTurnChanged(object sender, EventArgs eventArgs)
        {
            UpdateSkillAvailability();
            UpdateRequirementsFullfilled();
        }

        private void UpdateRequirementsFullfilled()
        {
            mAreRequirementsFullfilled.Value = GetRequirementsFullfilled();
        }

        private void UpdateSkillAvailability()
        {
            mIsEnabled.Value = GetSkillEnabled();
        }

        private void OnActivityCompleted(CompletedActionMessage message)
        {
            UpdateSkillAvailability();
            UpdateRequirementsFullfilled();
        }

        private void OnMovementCompleted(CompletedMovementMessage message)
        {
            UpdateSkillAvailability();
            UpdateRequirementsFullfilled();
        }

        private bool GetSkillEnabled()
        {
            // Example: for an own, activatable skill with input disabled by a message,
            // requirements are true and enabled is false. Once input is re-enabled, enabled
            // becomes true again without waiting for a turn change.
            return mIsInputEnabled && GetRequirementsFullfilled();
        }

        public IObservableValue<RuntimeSkillData> SelectedSkillData
        {
            // Returns the observable passed at construction, which may be shared with other skill
            // view models.
            get { return mObservableRuntimeSkillData; }
        }

		public IObservableValue<int> RageCosts { get { return mRageCosts; } }
        public IObservableValue<int> Damage { get { return mDamage; } }
        public IObservableValue<int> AttackRange { get { return mAttackRange; } }
        public IObservableValue<bool> IsEnabled { get { return mIsEnabled; } }
		public string Name { get { return mName; }}
        public string Description { get { return mDescription; } }
        public string Icon { get { return mIcon; } }	
        public IObservableValue<int> CriticalDamage { get { return mCriticalDamage; } }
        public bool IsOwn { get { return mIsOwn; } }
        public IObservableValue<bool> AreRequirementsFullfilled { get { return mAreRequirementsFullfilled; } }

        public void ToggleActivation()
        {
            // Calls the selection callback with this skill's runtime and static data; any toggling
            // is done by that callback.
            mSelectSkill(mRuntimeData, mStaticData);
        }

        public void Dispose()
        {
            // mTurnSlots stays null if the entity manager never reported initialization, so the
            // guard avoids dereferencing it.
            if (mTurnSlots != null)
                mTurnSlots.OnTurnChanged -= OnTurnChanged;

            MissionInstance.Messaging.Unregister<CompletedActionMessage>(OnActivityCompleted);
            MissionInstance.Messaging.Unregister<CompletedMovementMessage>(OnMovementCompleted);
            MissionInstance.Messaging.Unregister<InputEnabledMessage>(OnInputEnabledChanged);
        }
    }
}
