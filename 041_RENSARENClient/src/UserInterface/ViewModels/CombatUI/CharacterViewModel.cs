/*
 * Exposes one combat agent's health, aether, movement range, place in the turn order and three
 * skills to data-bound UI as observable values. The constructor copies the agent's current values
 * into the observables, then subscribes to the agent's health and aether events and to the
 * mission's active-agent message so those observables keep tracking later changes. The
 * skill-selection callback is handed to the three skill view models, and the super and ultimate
 * variants also fire a tutorial trigger. Dispose undoes every subscription the constructor made
 * and disposes the skill view models.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Mission;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class CharacterViewModel : ICharacterViewModel, IDisposable
    {
        #region Fields

        private readonly ObservableInt mCurrentActions;
        private readonly ObservableFloat mCurrentAetherRelative;
        private readonly ObservableInt mCurrentAether;
        private readonly ObservableInt mCurrentHealth;
        private readonly ObservableInt mInitiativeOrder;
        private readonly ObservableInt mMaxHealth;
        private readonly ObservableInt mMovementRange;
        private readonly ObservableGameObject mGameObject;

        private readonly IVisualAgent mAgent;
        private readonly ITurnSlots mTurnSlots;
        private readonly ICharacterSelectionViewModel mCharacterSelection;
        private readonly bool mIsOwn;
        private readonly ObservableRuntimeSkillData mObservableRuntimeSkillData;

        #endregion Fields

        /// <summary>
        /// Order matters here: mTurnSlots must be assigned before the skill view models are built
        /// and before GetOrder runs, since both read it.
        /// </summary>
        public CharacterViewModel(IVisualAgent agent, IReactiveTutorialSystem reactiveTutorialSystem, Action<RuntimeSkillData, ISkillData> selectSkill, IVisualEntityManager entityManager, ICharacterSelectionViewModel characterSelection, bool isOwn, ObservableRuntimeSkillData observableRuntimeSkillData)
        {
            mCurrentActions = new ObservableInt();
            mAgent = agent;
            mTurnSlots = entityManager.TurnSlots;
            mCharacterSelection = characterSelection;
            mIsOwn = isOwn;
            mObservableRuntimeSkillData = observableRuntimeSkillData;

            agent.OnAetherChanged += OnAetherChanged;
            agent.OnHealthChanged += OnHeathChanged;
            var characterData = agent.CharacterData;
            Name = agent.Skin.DisplayName;
            Icon = agent.Skin.Icon;
            mGameObject = new ObservableGameObject(agent.GameObject);
            mCurrentHealth = new ObservableInt(agent.Health);
            mMaxHealth = new ObservableInt(characterData.Hitpoints);
            mMovementRange = new ObservableInt(characterData.MovementRange);
            // Aether is stored both as a 0-to-1 fraction for bars and as the raw amount, for
            // example 30 of 120 gives 0.25 and 30.
            mCurrentAetherRelative = new ObservableFloat(agent.Aether.CurrentAether / (float)agent.Aether.MaxAether);
            MaxAether = agent.Aether.MaxAether;
            mCurrentAether = new ObservableInt(agent.Aether.CurrentAether);
            // SkillLoadout slots 0, 1 and 2 are paired with the default, super and ultimate skill
            // data respectively.
            NormalSkill = new SkillViewModel(characterData.DefaultSkill, agent.SkillLoadout[0], selectSkill, isOwn, agent.ID, mTurnSlots, mObservableRuntimeSkillData);
            // The + builds a multicast delegate, so selecting this skill first runs the shared
            // selectSkill callback and then fires the tutorial trigger.
            SuperSkill = new SkillViewModel(characterData.SuperSkill, agent.SkillLoadout[1],
                selectSkill + ((r, s) => reactiveTutorialSystem.Fire(1443795UL)), isOwn, agent.ID, mTurnSlots, mObservableRuntimeSkillData);
            UltimateSkill = new SkillViewModel(characterData.UltiSkill, agent.SkillLoadout[2],
                selectSkill + ((r, s) => reactiveTutorialSystem.Fire(1443796UL)), isOwn, agent.ID, mTurnSlots, mObservableRuntimeSkillData);
            // Registering for the active-agent message after the initial order is set lets the
            // observable stay current as turns pass.
            mInitiativeOrder = new ObservableInt(GetOrder());
            MissionInstance.Messaging.Register<ActiveAgentMessage>(OnActiveCharacterChanged);
        }

        public IFactionData Faction { get { return mAgent.CharacterData.Faction; } }
        public IEnumerable<StatusValue> StatusValues { get { return RENSAREN.Client.Interfaces.ViewModels.StatusValuesUtilities.StatusValues(mAgent.CharacterData); } }

        void OnActiveCharacterChanged(ActiveAgentMessage message)
        {
            // The upcoming slots shift whenever the active agent changes, so the position is
            // recomputed rather than kept from construction.
            mInitiativeOrder.Value = GetOrder();
        }

        int GetOrder()
        {
            // The zero-based index of this agent's first upcoming slot is offset by two, for
            // example index 1 yields 3.
            return mTurnSlots.NextSlots.IndexOf(slot => slot.Character == mAgent) + 2;
        }

        #region Properties

        public IObservableValue<int> CurrentHealth { get { return mCurrentHealth; } }
        public IObservableValue<int> MaxHealth { get { return mMaxHealth; } }
        /// <summary>
        /// This is NOT supposed to be Rage, but Aether
        /// </summary>
        public IObservableValue<float> CurrentRageRelative { get { return mCurrentAetherRelative; } }
        /// <summary>
        /// This is NOT supposed to be Rage, but Aether
        /// </summary>
        public IObservableValue<int> CurrentRage { get { return mCurrentAether; } }

        public IObservableValue<int> MovementRange { get { return mMovementRange; } }

        public string Name { get; private set; }
        public string Icon { get; private set; }

        public IObservableValue<int> InitiativeOrder { get { return mInitiativeOrder; } }
        public IObservableValue<int> CurrentActions { get { return mCurrentActions; } }

        public IObservableValue<GameObject> GameObject { get { return mGameObject; } }

        public ISkillViewModel NormalSkill { get; private set; }
        public ISkillViewModel SuperSkill { get; private set; }
        public ISkillViewModel UltimateSkill { get; private set; }

        public bool IsOwn { get { return mIsOwn; } }

        public int MaxAether { get; private set; }

        #endregion Properties


        /// <summary>
        /// Forwards the agent's new health into the observable so bound UI refreshes.
        /// </summary>
        void OnHeathChanged(int health)
        {
            mCurrentHealth.Value = health;
        }

        void OnAetherChanged(AetherValue aether)
        {
            // Uses the same fraction formula as the constructor so initial and updated values
            // agree.
            mCurrentAetherRelative.Value = aether.CurrentAether / (float)aether.MaxAether;
            mCurrentAether.Value = aether.CurrentAether;
        }
        #region IDisposable Members


        /// <summary>
        /// Passes this instance itself to the selection view model, so DontShowStats must be called
        /// on the same instance to remove the override.
        /// </summary>
        public void ShowStats()
        {
            mCharacterSelection.AddShownCharacterOverride(this);
        }

        public void DontShowStats()
        {
            mCharacterSelection.RemoveShownCharacterOverride(this);
        }


        public void Dispose()
        {
            // Unregisters the message handler and both agent events before disposing the skills,
            // so the agent and mission messaging no longer call back into a disposed view model.
            MissionInstance.Messaging.Unregister<ActiveAgentMessage>(OnActiveCharacterChanged);
            mAgent.OnAetherChanged -= OnAetherChanged;
            mAgent.OnHealthChanged -= OnHeathChanged;
            NormalSkill.Dispose();
            SuperSkill.Dispose();
            UltimateSkill.Dispose();
        }
        #endregion
    }
}
