/*
 * Presents one rebel squad entity to the combat UI as observable values and collections that views
 * can bind to. The constructor caches the squad's world-map squad component and skill loadout
 * component, creates the observables with placeholder values, and sets up a binding repository.
 * Each call to Update(IDeltaTime) pulls current data from the entity and its components. It syncs
 * the skill list and the per-rebel child view models against the component lists, then refreshes
 * the hint, icon path, recovery and deployment state, and name. Dispose releases the binding
 * repository and every child rebel view model still in the collection.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class RebelSquadViewModel : IRebelSquadViewModel, INavigableViewModel
    {
        private readonly ObservableBool mIsRecovering;
        private readonly ObservableBool mIsDeployed;
        private readonly ObservableInt mRecoveryTime;
        private readonly ObservableInt mDeploymentTime;
        private readonly ObservableString mDeploymentHint;
        private readonly ObservableString mSquadName;
        private readonly WorldMapRebelSquadComponent mWorldMapRebelSquadComponent;
        private readonly SkillLoadoutComponent mSkillLoadoutComponent;
        private readonly ObservableString mIconPath = new ObservableString();
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private BindingRepository mBindingRepository;

        public RebelSquadViewModel(Entity rebelSquadEntity, IVisualEntityRegistry visualEntityRegistry)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            RebelSquadEntity = rebelSquadEntity;
            // Both components are read once here and reused by every later Update, so the entity
            // has to carry them when this view model is built.
            mWorldMapRebelSquadComponent = RebelSquadEntity.GetComponent<WorldMapRebelSquadComponent>();
            mSkillLoadoutComponent = RebelSquadEntity.GetComponent<SkillLoadoutComponent>();

            // The 2 is only the initial list capacity; UpdateRebelViewModels grows or shrinks the
            // collection to match the squad.
            RebelViewModels = new ObservableCollection<IRebelViewModel>(new List<IRebelViewModel>(2));
            AvailableSkills = new ObservableCollection<SkillDefinition>(new List<SkillDefinition>());
            mIsRecovering = new ObservableBool(false);
            mIsDeployed = new ObservableBool(false);
            mDeploymentTime = new ObservableInt(0);
            mRecoveryTime = new ObservableInt(0);
            // These strings are shown only until the first Update overwrites them from the entity
            // and its components.
            mDeploymentHint = new ObservableString("NoClue");
            mSquadName = new ObservableString("NoSquadName");

            SetupViewModelBindings();
        }

        public IObservableCollection<IRebelViewModel> RebelViewModels { get; private set; }
        public IObservableCollection<SkillDefinition> AvailableSkills { get; private set; }
        public Entity RebelSquadEntity { get; private set; }
        /// <summary>
        /// Looked up by entity id on each access; yields null when the registry holds no visual
        /// entity for this squad.
        /// </summary>
        public IVisualMetaAgentEntity RebelSquadVisualEntity => mVisualEntityRegistry.TryGet(RebelSquadEntity.Id, out IVisualMetaAgentEntity selectedItemTargets) ? selectedItemTargets : null;
        public IObservableValue<string> SquadName => mSquadName;

        public IObservableValue<bool> IsRecovering => mIsRecovering;
        public IObservableValue<bool> IsDeployed => mIsDeployed;
        public IObservableValue<int> DeploymentTimeLeft => mDeploymentTime;
        public IObservableValue<int> RecoveryTimeLeft => mRecoveryTime;
        public IObservableValue<string> DeploymentHint => mDeploymentHint;

        public void Update()
        {
        }

        public Entity Entity { get { return RebelSquadEntity; } }

        string INavigableViewModel.IconPath { get { return mIconPath.Value; } }
        public string ItemName => mSquadName.Value;
        public IObservableValue<string> IconPath => mIconPath;
        public bool IsTwoSlotItem { get; }

        public void Dispose()
        {
            mBindingRepository.Dispose();
            mBindingRepository = null;
            // The child view models are created by this class in UpdateRebelViewModels, so it
            // disposes each one before emptying the collection.
            foreach (var rebelViewModel in RebelViewModels)
            {
                rebelViewModel.Dispose();
            }
            RebelViewModels.Clear();
        }

        public void Update(IDeltaTime delta)
        {
            UpdateSkills();
            UpdateRebelViewModels();
            UpdateDeploymentHint();
            UpdateIconPath();
            UpdateFromStatusValues();
            UpdateSquadName();
        }

        private void UpdateSquadName()
        {
            var nameComponent = RebelSquadEntity.GetComponent<NameComponent>();
            mSquadName.Value = nameComponent.Name;
        }

        private void UpdateDeploymentHint()
        {
            mDeploymentHint.Value = mWorldMapRebelSquadComponent.DeploymentHint;
        }

        private void UpdateIconPath()
        {
            mIconPath.Value = mWorldMapRebelSquadComponent.IconPath;
        }

        private void UpdateFromStatusValues()
        {
            // Without a status value container, the flags and times keep their last values. A
            // status id that is absent reads as 0, so its flag becomes false.
            if (RebelSquadEntity.TryGetComponent(out StatusValueContainer statusValueContainer))
            {
                var recoveryTimeMs = statusValueContainer.GetByIdOrReturnDefault(458833, 0f);
                var deploymentTimeMs = statusValueContainer.GetByIdOrReturnDefault(458832, 0f);
                mIsRecovering.Value = recoveryTimeMs > 0;
                mIsDeployed.Value = deploymentTimeMs > 0;
                // The cast truncates toward zero, so 1500.9 becomes 1500.
                mRecoveryTime.Value = (int) recoveryTimeMs;
                mDeploymentTime.Value = (int) deploymentTimeMs;
            }
        }

        private void SetupViewModelBindings()
        {
            mBindingRepository = new BindingRepository();
            mBindingRepository.Initialize();
        }

        private void UpdateRebelViewModels()
        {
            //Add new View Models
            var missingRebelEntities = mWorldMapRebelSquadComponent.RebelEntities.Where(a => RebelViewModels.All(b => b.RebelEntity != a)).ToArray();

            //Remove unused View Models
            var obsoletedRebelEntities = RebelViewModels.Where(a => mWorldMapRebelSquadComponent.RebelEntities.All(b => b != a.RebelEntity)).ToArray();

            // Both lists are computed before any change, so view models added here are never in
            // the removal set. For example, squad rebels A and B with view models for B and C give
            // A added and C removed, then Update runs on the view models for A and B. Entities are
            // matched with != against each view model's RebelEntity.
            RebelViewModels.AddMany(missingRebelEntities.Select(a => new RebelViewModel(a)).ToArray());
            obsoletedRebelEntities.Apply(a =>
            {
                RebelViewModels.Remove(a);
            });
            // Updates every remaining child, including ones just added, so their name and portrait
            // fill in on the same tick.
            RebelViewModels.Apply(a => a.Update());
        }

        private void UpdateSkills()
        {
            // Skills are matched by Id rather than by instance, so a definition with an Id already
            // present stays in place even if the loadout returns a new object for it.
            var missingSkillDefinitions = mSkillLoadoutComponent.AllSkillsAfterOverrides.Where(a => AvailableSkills.All(b => b.Id != a.Id))
                                                                .ToArray();
            var obsoletedSkillDefinitions = AvailableSkills.Where(a => mSkillLoadoutComponent.AllSkillsAfterOverrides.All(b => b.Id != a.Id))
                                                           .ToArray();
            // Obsolete skills are removed before new ones are added. If AllSkillsAfterOverrides
            // holds two definitions with the same new Id, both are added, because the missing list
            // is built before either one is added.
            obsoletedSkillDefinitions.Apply(a => AvailableSkills.Remove(a));
            AvailableSkills.AddMany(missingSkillDefinitions);
        }
    }
}
