/*
 * Presents one ship core to the combat UI with its health, aether, display text and a list of
 * skill view models built from the core's aether shells. The constructor copies the core's current
 * values into observables and builds one SkillViewModel per aether shell. It then subscribes to
 * the core's health and aether events and to completed-action messages. After each completed
 * action, skills whose shell is no longer available are dropped from the list. Dispose unregisters
 * the message handler and disposes the skill collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class ShipViewModel : IShipViewModel
    {
        private readonly Action<RuntimeSkillData, ISkillData> mSelectSkill;
        private readonly bool mIsOwn;
        private readonly IVisualEntityManager mEntityManager;
        private readonly ObservableInt mCurrentHealth;
        private readonly ObservableInt mMaxHealth;
        private readonly ObservableAetherValue mAether;
        private readonly string mIcon;
        private readonly string mDescription;
        private readonly string mName;
        private readonly IVisualCore mCore;
        private readonly IReactiveTutorialSystem mTutorialSystem;

        public string Name { get { return mName; } }
        public string Description { get { return mDescription; } }
        public string Icon { get { return mIcon; } }
        public IObservableValue<int> CurrentHealth { get { return mCurrentHealth; } }
        public IObservableValue<int> MaxHealth { get { return mMaxHealth; } }
        public IObservableValue<AetherValue> Aether { get { return mAether; } }

        public IObservableCollection<ISkillViewModel> MasterSpells
        {
            get;
            private set;
        }

        public bool IsOwn { get { return mIsOwn; } }

        public ShipViewModel(IVisualCore core, 
            IReactiveTutorialSystem tutorialSystem,
            Action<RuntimeSkillData, ISkillData> selectSkill, 
            bool isOwn,
            IVisualEntityManager entityManager,
            ObservableRuntimeSkillData observableRuntimeSkillData)
        {
            mCore = core;
            mTutorialSystem = tutorialSystem;
            mSelectSkill = selectSkill;
            mIsOwn = isOwn;
            mEntityManager = entityManager;
            mCurrentHealth = new ObservableInt(core.Health);
            // Max health keeps this construction value, because only current health and aether
            // have change handlers below.
            mMaxHealth = new ObservableInt(core.MaxHealth);
            mAether = new ObservableAetherValue(core.Aether);
            mName = core.Skin.DisplayName;
            mDescription = core.CoreData.Description;
            mIcon = core.Skin.Icon;

            List<ISkillViewModel> viweModels;

            // This Select overload passes each shell's position, so shell i is paired with
            // SkillLoadout[i] in CreateSpellViewModel. The loadout must therefore hold at least as
            // many entries as there are aether shells. Every skill receives the same
            // observableRuntimeSkillData instance.
            viweModels = core.AetherShells.Select((spellData, index) => CreateSpellViewModel(spellData, index, observableRuntimeSkillData)).ToList();
            MasterSpells = new ObservableCollection<ISkillViewModel>(viweModels);

            MissionInstance.Messaging.Register<CompletedActionMessage>(OnActivityCompleted);
            // These handlers push new core values into the observables, so bound UI updates
            // without polling.
            core.OnHealthChanged += OnHealthChanged;
            core.OnAetherChanged += OnAetherChanged;
        }

        private void OnActivityCompleted(CompletedActionMessage message)
        {
            // A snapshot array is iterated so that removing entries does not change the sequence
            // being enumerated. Removal is one-way: a skill whose shell becomes available again is
            // not re-added.
            var spellViewModels = MasterSpells.ToArray();
            foreach (ISkillViewModel skill in spellViewModels)
            {
                if (!skill.IsAvailable)
                {
                    MasterSpells.Remove(skill);
                }
            }
        }

        private ISkillViewModel CreateSpellViewModel(ISkillData spellData, int index, ObservableRuntimeSkillData observableRuntimeSkillData)
        {
            // Combining delegates with + builds a multicast action that first calls the caller's
            // selection callback and then fires the tutorial event. If mSelectSkill is null, only
            // the tutorial call remains. The ship's ID is passed as the owning agent for
            // availability checks.
            return new SkillViewModel(spellData, mCore.SkillLoadout[index], mSelectSkill + ((r, s) => mTutorialSystem.Fire(1443797ul)), IsOwn, mCore.ID, mEntityManager, observableRuntimeSkillData);
        }

        private void OnAetherChanged(AetherValue aether)
        {
            mAether.Value = aether;
        }

        private void OnHealthChanged(int health)
        {
            mCurrentHealth.Value = health;
        }

        public void Dispose()
        {
            MissionInstance.Messaging.Unregister<CompletedActionMessage>(OnActivityCompleted);
            MasterSpells.Dispose();
        }

        public Transform GetAnchor(string name)
        {
            return mCore.GetAnchor(name);
        }
    }
}
