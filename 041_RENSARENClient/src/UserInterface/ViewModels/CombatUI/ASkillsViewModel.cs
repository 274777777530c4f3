/*
 * Keeps one entity's skill bar in step with its skill loadout and reports whether each skill's
 * base costs and conditions are currently affordable. Events drive the updates: when the active
 * entity becomes this view model's entity, or when the bound standard-action count changes,
 * UpdateAvailableSkills reconciles the available list with the loadout and UpdateValidSkills
 * re-evaluates every available skill. That re-evaluation fills the failed lists and the per-skill
 * result map. The binding created in Initialize mirrors the available list into
 * AvailableSkillViewModels, so Initialize must run before skill changes produce view models.
 * Mouse-position and hover events separately drive the displayed action cost.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.Unity.NGUI.DataBinding;

    using RENSAREN.Client.Selection;
    using RENSAREN.Client.ViewModels;
    using RENSAREN.Client.Visualization;
    using RENSAREN.Client.Visualization.Agents;
    using RENSAREN.Core.Compatibility.Time;
    using RENSAREN.Core.Compatibility.Timing;
    using RENSAREN.UnityCommons;

    using Activity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

    public abstract class ASkillsViewModel : AScreenshotModeAware, ISkillsViewModel, IUpdatableSystem
    {
        protected readonly IActiveEntity mActiveEntity;

        /// <summary>
        /// Scratch list reused by UpdateAvailableSkills for loadout skills not yet in
        /// mAvailableSkills.
        /// </summary>
        protected readonly List<SkillDefinition> mAddedSkills = new List<SkillDefinition>();

        protected readonly ObservableCollection<SkillDefinition> mAvailableSkills = new ObservableCollection<SkillDefinition>(new List<SkillDefinition>());

        protected readonly ObservableCollection<SkillDefinition> mCostOnlyFailedSkills = new ObservableCollection<SkillDefinition>(new List<SkillDefinition>());

        /// <summary>
        /// Latest evaluation per skill, rebuilt from scratch by UpdateValidSkills and read by
        /// GetResult.
        /// </summary>
        protected readonly Dictionary<SkillDefinition, BaseCostsAndConditionsEvaluationResult> mSkillResults = new Dictionary<SkillDefinition, BaseCostsAndConditionsEvaluationResult>();

        protected readonly SkillLoadoutComponent mSkillLoadoutComponent;

        /// <summary>
        /// Holds one pair per available skill, pairing the skill with whether its last evaluation
        /// succeeded.
        /// </summary>
        protected readonly ObservableCollection<KeyValuePair<SkillDefinition, bool>> mValidSkills = new ObservableCollection<KeyValuePair<SkillDefinition, bool>>(new List<KeyValuePair<SkillDefinition, bool>>());

        /// <summary>
        /// Flipped rather than set, so each InvokeCTHChangedEvent call yields a new value that
        /// bindings see as a change.
        /// </summary>
        private readonly ObservableBool mCTHChanged = new ObservableBool(false);

        private readonly ObservableVariable<ActionCost> mCurrentActionPointCost = new ObservableVariable<ActionCost>();

        protected readonly ObservableCollection<SkillDefinition> mLogicFailedSkills = new ObservableCollection<SkillDefinition>(new List<SkillDefinition>());

        /// <summary>
        /// Flipped once at the end of each UpdateValidSkills pass to signal completion.
        /// </summary>
        private readonly ObservableBool mSkillUpdateFinished = new ObservableBool(false);

        protected Entity mEntity;

        private BindingRepository mBindingRepository;

        /// <summary>
        /// Stays null until the first active-skill event arrives. It is used to restore the shown
        /// cost when hovering over a skill ends.
        /// </summary>
        private ActivityEvaluationResult mLatestSkillResult;

        private IGenericVisualEntity mGenericVisualEntity;

        /// <summary>
        /// The loadout component is read once here. The three subscriptions made below are removed
        /// again in Dispose.
        /// </summary>
        public ASkillsViewModel(IGenericVisualEntity genericVisualEntity, IActiveEntity activeEntity)
        {
            this.mActiveEntity = activeEntity;
            this.mEntity = genericVisualEntity.Entity;
            this.mGenericVisualEntity = genericVisualEntity;
            this.mSkillLoadoutComponent = this.mEntity.GetComponent<SkillLoadoutComponent>();
            
            this.AvailableSkillViewModels = new ObservableCollection<ISkillViewModel>(new List<ISkillViewModel>());

            this.mActiveEntity.OnActiveEntityChanged += this.OnActiveEntityChanged;
            this.mActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += this.OnSkillResultChanged;
            this.mActiveEntity.ActiveSkill.OnActiveSkillChanged += this.OnSkillResultChanged;
        }

        public IObservableCollection<KeyValuePair<SkillDefinition, bool>> ValidSkills => this.mValidSkills;

        public IObservableCollection<SkillDefinition> AvailableSkills => this.mAvailableSkills;

        public IObservableCollection<SkillDefinition> CostsOnlyFailedSkills => this.mCostOnlyFailedSkills;

        public IObservableCollection<SkillDefinition> LogicFailedSkills => this.mLogicFailedSkills;

        public IObservableCollection<ISkillViewModel> AvailableSkillViewModels { get; private set; }

        public IObservableValue<ActionCost> CurrentSkillActionCost => this.mCurrentActionPointCost;

        public IObservableVariable<bool> CTHChanged => this.mCTHChanged;

        public IObservableVariable<bool> SkillUpdateFinished => this.mSkillUpdateFinished;

        public void Initialize()
        {
            this.mBindingRepository = new BindingRepository();

            // Each skill added to mAvailableSkills gets a view model through CreateSkillViewModel,
            // and each removed skill drops its view model through RemoveSkillViewModel.
            this.mBindingRepository.BindHierarchical(this.mAvailableSkills, this.CreateSkillViewModel, this.RemoveSkillViewModel);

            // Only visual entities have a character view model. Without one, skills refresh only
            // when the active entity changes.
            if (this.mGenericVisualEntity is IVisualEntity)
            {
                var visualEntity = this.mGenericVisualEntity as IVisualEntity;
                ICharacterViewModel characterViewModel = visualEntity.CharacterViewModel;

                this.mBindingRepository.Bind(characterViewModel.StandardActions, this.OnStandardActionsChanged);
            }

            // Activates the bindings registered above.
            this.mBindingRepository.Initialize();
        }

        /// <summary>
        /// Unlike OnActiveEntityChanged, this path does not check that the active entity is this
        /// view model's entity.
        /// </summary>
        private void OnStandardActionsChanged(int newStandardActions)
        {
            this.UpdateSkills();
        }

        private void OnSkillResultChanged(object sender, EventArgs e)
        {
            // Both active-skill events share this handler and read the same mouse-position result.
            this.mLatestSkillResult = this.mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            this.UpdateActionCostsToLatestSkillResult();
        }

        private void UpdateActionCostsToLatestSkillResult()
        {
            // A null result, such as before any evaluation, shows an empty ActionCost.
            this.mCurrentActionPointCost.Value = this.mLatestSkillResult?.ActivityCost ?? new ActionCost();
        }

        private void RemoveSkillViewModel(SkillDefinition skillDefinition, ISkillViewModel viewModel)
        {
            this.AvailableSkillViewModels.Remove(viewModel);
        }

        private ISkillViewModel CreateSkillViewModel(SkillDefinition skillDefinition, BindingRepository bindingRepository)
        {
            var viewModel = new global::RENSAREN.Client.ViewModels.SkillViewModel(skillDefinition);
            this.AvailableSkillViewModels.Add(viewModel);

            return viewModel;
        }
        
        public void Update(IDeltaTime delta)
        {
        }

        /// <summary>
        /// Example: available {A, B} and loadout {B, C} gives available {B, C}, with C appended
        /// after the existing items. A is also dropped from mValidSkills and from both failed
        /// lists.
        /// </summary>
        public void UpdateAvailableSkills()
        {
            if (this.mActiveEntity.Entity == null)
            {
                return;
            }

            // find skills to remove and update avaliable skills
            IEnumerable<SkillDefinition> removeSkills = this.mAvailableSkills.Except(this.mSkillLoadoutComponent.AvailableSkills);

            this.mAddedSkills.Clear();
            // AddRange takes the difference now, before mAvailableSkills is changed below.
            this.mAddedSkills.AddRange(this.mSkillLoadoutComponent.AvailableSkills.Except(this.mAvailableSkills));

            Collection.RemoveAll(this.mAvailableSkills, m => removeSkills.Contains(m));
            this.mAvailableSkills.AddMany(this.mAddedSkills);
            Collection.RemoveAll(this.mValidSkills, m => !this.mAvailableSkills.Contains(m.Key));

            // refresh costsfailed list
            Collection.RemoveAll(this.mCostOnlyFailedSkills, m => !this.mAvailableSkills.Contains(m));

            // refresh logicfailed list
            Collection.RemoveAll(this.mLogicFailedSkills, m => !this.mAvailableSkills.Contains(m));
        }

        /// <summary>
        /// Evaluation goes through the active entity, so results describe whichever entity is
        /// active when this runs. A skill can end up in both failed lists if its conditions and
        /// some of its costs fail.
        /// </summary>
        public void UpdateValidSkills()
        {
            if (this.mActiveEntity.Entity == null)
            {
                return;
            }

            this.mLogicFailedSkills.Clear();
            this.mCostOnlyFailedSkills.Clear();
            this.mSkillResults.Clear();

            foreach (SkillDefinition skillDefinition in this.mAvailableSkills)
            {
                Activity activity = skillDefinition.Activity;
                BaseCostsAndConditionsEvaluationResult evaluationResult = this.mActiveEntity.AreBaseCostsAndConditionsAffordable(activity.Cost, activity.Condition, skillDefinition.Id, 0, new ActionCost(), null);
                bool isValid = evaluationResult.WasSuccessful;

                this.mSkillResults.Add(skillDefinition, evaluationResult);


                if (evaluationResult.ConditionsFailed)
                {
                    this.mLogicFailedSkills.Add(skillDefinition);
                }

                if (evaluationResult.FailedCosts.Any())
                {
                    this.mCostOnlyFailedSkills.Add(skillDefinition);
                }

                // Removing the old pair and re-adding it moves the skill to the end. After a full
                // pass, mValidSkills follows the order of mAvailableSkills.
                if (this.mValidSkills.Count(m => m.Key == skillDefinition) == 0)
                    this.mValidSkills.Add(new KeyValuePair<SkillDefinition, bool>(skillDefinition, isValid));
                else
                {
                    KeyValuePair<SkillDefinition, bool> oldItem = this.mValidSkills.FirstOrDefault(m => m.Key == skillDefinition);
                    this.mValidSkills.Remove(oldItem);
                    this.mValidSkills.Add(new KeyValuePair<SkillDefinition, bool>(skillDefinition, isValid));
                }
            }

            this.mSkillUpdateFinished.Value = !this.mSkillUpdateFinished.Value;
        }

        /// <summary>
        /// Acts only while this view model's entity is active. When hovering ends, the cost falls
        /// back to the latest mouse-position result.
        /// </summary>
        public void UpdateCurrentSkillActionCost(ActionCost actionCost, bool hoveredOverSkill)
        {
            if (this.mActiveEntity.Entity == this.mEntity)
            {
                if (hoveredOverSkill)
                {
                    this.mCurrentActionPointCost.Value = actionCost;
                }
                else
                {
                    this.UpdateActionCostsToLatestSkillResult();
                }
            }
        }

        /// <summary>
        /// Returns null for skills that were not evaluated in the last UpdateValidSkills pass.
        /// </summary>
        public BaseCostsAndConditionsEvaluationResult GetResult(SkillDefinition definition)
        {
            if (this.mSkillResults.ContainsKey(definition))
            {
                return this.mSkillResults[definition];
            }

            return null;
        }

        public void Dispose()
        {
            // Initialize must have run first, because the repository is created there.
            this.mBindingRepository.Dispose();

            this.mActiveEntity.OnActiveEntityChanged -= this.OnActiveEntityChanged;
            this.mActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= this.OnSkillResultChanged;
            this.mActiveEntity.ActiveSkill.OnActiveSkillChanged -= this.OnSkillResultChanged;
        }

        public void InvokeCTHChangedEvent()
        {
            this.mCTHChanged.Value = !this.mCTHChanged.Value;
        }

        /// <summary>
        /// Ignores changes to no entity or to another entity.
        /// </summary>
        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            if (this.mActiveEntity.Entity == null)
            {
                return;
            }

            if (this.mActiveEntity.Entity == this.mEntity)
            {
                this.UpdateSkills();
            }
        }

        /// <summary>
        /// Available skills are reconciled first, so the validity pass evaluates the current list.
        /// </summary>
        private void UpdateSkills()
        {
            this.UpdateAvailableSkills();
            this.UpdateValidSkills();
        }
    }
}
