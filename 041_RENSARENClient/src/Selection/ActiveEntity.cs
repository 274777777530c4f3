/*
 * Tracks which visual entity the local player has selected and keeps the skill, item,
 * battle-context and reachable-range state in step with it. SetActiveEntity is the main entry: it
 * resets the old entity's skill configurations, works out whether the new entity belongs to this
 * player, picks a skill and recomputes reachable ranges before notifying listeners. Events from
 * the active skill feed back into UpdateReachableRanges, which caches the last entity and
 * locomotion parameters to avoid recomputing. The rest are dry-run and cost queries that run
 * activities against the selected entity without executing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Selection
{
    public class ActiveEntity : IUpdatableActiveEntity
    {
        private static readonly IActivityCost<ActivityParameters> sNoCost = new NullActivityCost<ActivityParameters>();
        private static readonly ICondition<ActivityParameters> sNoCondition = new TrueCondition<ActivityParameters>();

        private readonly IActionSystem mActionSystem;
        /// <summary>
        /// Handlers are kept in a list rather than a delegate so InvokeActiveEntityChanged can walk
        /// them by index; adding the same handler twice stores it twice, and Remove drops one
        /// occurrence.
        /// </summary>
        private readonly List<EventHandler> mOnActiveEntityChanged = new List<EventHandler>();
        private readonly IUpdatableActiveSkill mActiveSkill;
        private readonly IUpdateableActiveBattleContextSkills mActiveBattleContextSkills;
        private readonly IActivitySystemDryRunner mActivitySystemDryRunner;
        private readonly IObservableVariable<IGenericVisualEntity> mObservableVisualEntity = new ObservableVariable<IGenericVisualEntity>();
        private readonly IReachableRangesCalculator mReachableRangesCalculator;
        private readonly ISkillSystem mSkillSystem;
        private readonly ISelectedItemSkill mSelectedItemSkill;

        /// <summary>
        /// Raised by InvokeStateChanged each time UpdateReachableRanges recomputes ranges.
        /// </summary>
        private EventHandler mOnReachableRangesChanged;
        private EventHandler mOnSelectedItemChanged;

        /// <summary>
        /// Kept in sync with the battle-context skills through the IsControlledByMyPlayer setter.
        /// </summary>
        private bool mIsControlledByMyPlayer;
        /// <summary>
        /// Null until the first OnMousePositionChanged call; while null, SetActiveEntity falls back
        /// to the loadout's default skill.
        /// </summary>
        private PointerPosition mPointerPosition;
        /// <summary>
        /// Together with mLastParameters, this caches the inputs of the last range computation so
        /// UpdateReachableRanges can skip a repeat with the same entity and parameters object.
        /// </summary>
        private Entity mLastEntity;
        private ILocomotionParameters mLastParameters;

        public ActiveEntity(IUpdatableActiveSkill activeSkill, ISelectedItemSkill selectedItemSkill, IUpdateableActiveBattleContextSkills activeBattleContextSkills,
                            IReachableRangesCalculator reachableRangesCalculator, int playerId, IActivitySystemDryRunner activitySystemDryRunner, IActionSystem actionSystem,
                            ISkillSystem skillSystem)
        {
            mActiveSkill = activeSkill;
            mSelectedItemSkill = selectedItemSkill;
            mActiveBattleContextSkills = activeBattleContextSkills;
            mReachableRangesCalculator = reachableRangesCalculator;
            PlayerId = playerId;
            mActivitySystemDryRunner = activitySystemDryRunner;
            mActionSystem = actionSystem;
            mSkillSystem = skillSystem;
            mActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mActiveSkill.OnConfigurationChanged += OnSkillConfigurationChanged;
            mActiveSkill.OnMousePositionSkillResultChanged += OnMousePositionSkillResultChanged;
            // Passes a delegate rather than the current value, so the item skill reads whichever
            // entity is selected at the time it asks, including later selections.
            mSelectedItemSkill.Init(GetVisualEntity);
        }

        private IGenericVisualEntity GetVisualEntity()
        {
            return VisualEntity;
        }

        public IActiveBattleContextSkills ActiveBattleContextSkills
        {
            get { return mActiveBattleContextSkills; }
        }

        public int PlayerId { get; }

        public IGenericVisualEntity VisualEntity { get; private set; }

        public bool IsControlledByMyPlayer
        {
            get => mIsControlledByMyPlayer;
            // Every assignment, even of an unchanged value, is forwarded to the battle-context
            // skills.
            private set
            {
                mIsControlledByMyPlayer = value;
                mActiveBattleContextSkills.UpdateIsControlledByMyPlayer(mIsControlledByMyPlayer);
            }
        }

        public IActiveSkill ActiveSkill
        {
            get { return mActiveSkill; }
        }

        public ISelectedItemSkill SelectedItemSkill
        {
            get { return mSelectedItemSkill; }
        }

        public ReachableRanges ReachableRanges { get; private set; }

        public string Name
        {
            get
            {
                // With nothing selected, the name is empty rather than null.
                if (VisualEntity == null)
                    return string.Empty;

                return VisualEntity.DisplayName;
            }
        }

        public bool HasRemainingActions
        {
            get { return mActionSystem.HasRemainingActions(Entity); }
        }

        public Entity Entity
        {
            get
            {
                if (VisualEntity == null)
                    return null;

                return VisualEntity.Entity;
            }
        }

        public IntVector2D? Position
        {
            get
            {
                // Null when nothing is selected; otherwise the agent's grid position.
                if (VisualEntity == null)
                    return null;
                return Entity.GetAgentGridPosition();
            }
        }

        public IObservableValue<IGenericVisualEntity> ObservableVisualEntity
        {
            get { return mObservableVisualEntity; }
        }

        public void SetActiveEntity(IGenericVisualEntity visualEntity)
        {
            // Reselecting the same entity is a no-op, so no events fire.
            if (VisualEntity == visualEntity)
                return;

            // Skill configurations are reset on the entity being left, before VisualEntity is
            // replaced.
            if (VisualEntity != null)
                ResetSkillConfigs(VisualEntity.Entity);

            VisualEntity = visualEntity;
            // Starts as false so that a null selection, or an entity without a ControlComponent,
            // counts as not controlled by this player.
            IsControlledByMyPlayer = false;
            if (visualEntity != null)
            {
                ControlComponent controlComponent;
                if (visualEntity.Entity.TryGetComponent(out controlComponent))
                {
                    // For example, a ControlComponent with PlayerId 2 and a local PlayerId of 2
                    // gives true; any other owner gives false.
                    IsControlledByMyPlayer = controlComponent.PlayerId == PlayerId;
                }
                // The loadout is refreshed before a skill is chosen, so the choice below sees the
                // entity's current skills.
                mSkillSystem.UpdateSkillLoadout(visualEntity.Entity);
                if (mPointerPosition != null)
                {
                    // If the pointer position is already known, the skill is chosen for the
                    // hovered cell and for whatever entity is under the pointer.
                    mActiveSkill.SelectSkillFor(VisualEntity, mPointerPosition.CellCoordinate, mPointerPosition.VisualEntity?.Entity);
                }
                else
                {
                    var skill = GetCurrentSkillLoadout().CurrentDefaultSkill;
                    // The final true marks this as the default skill.
                    mActiveSkill.Update(VisualEntity, skill, null, true);
                }
            }

            // These steps also run for a null selection, so listeners and the ranges see the
            // cleared state.
            mSelectedItemSkill.Update();
            UpdateReachableRanges();
            InvokeActiveEntityChanged(EventArgs.Empty);
            mObservableVisualEntity.Value = VisualEntity;
            mActiveBattleContextSkills.UpdateActiveEntity(visualEntity);
        }

        public SkillDefinition SelectSkillFor(IntVector2D position, Entity entity)
        {
            return mActiveSkill.SelectSkillFor(VisualEntity, position, entity);
        }

        public SkillDefinition SelectSkillForAsync(IntVector2D position, Entity entity)
        {
            return mActiveSkill.SelectSkillForAsync(VisualEntity, position, entity);
        }

        public void SetCurrentDefaultSkill(SkillDefinition skill)
        {
            // Does nothing when there is no selection or the entity has no loadout component.
            var skillLoadoutComponent = GetCurrentSkillLoadout();
            if (skillLoadoutComponent != null)
                skillLoadoutComponent.CurrentDefaultSkill = skill;
        }

        public void UpdateReachableRanges(bool forceUpdate = false)
        {
            // Previously computed ranges are left untouched while nothing is selected.
            if (VisualEntity == null)
                return;

            ILocomotionParameters parameters = null;
            // The parameters of the last mouse-position evaluation are reused only when that
            // evaluation exists, belongs to the same activity as the active skill, and the current
            // ranges already contain a non-empty effective movement range.
            if (mActiveSkill.LastMousePositionEvaluatorResult != null && ActiveSkillEqualsLastResult() && ReachableRanges != null && !ReachableRanges.EffectiveMovementRange.IsEmpty)
            {
                parameters = mActiveSkill.LastMousePositionEvaluatorResult.LocomotionParameters;
            }
            else if (mActiveSkill.Skill != null && Entity.HasComponent<IPositionComponent>())
            {
                // Otherwise the active skill is evaluated at the entity's own cell; forceUpdate is
                // set, so this branch always recomputes and never hits the cache.
                parameters = mActiveSkill.EvaluateTargetPosition(Entity.GetAgentGridPosition(), null).LocomotionParameters;
                forceUpdate = true;
            }

            // A reference comparison, so a newly built parameters object with equal contents still
            // triggers a recompute. If neither branch above applied, parameters stays null, and a
            // second call for the same entity is skipped.
            if (VisualEntity.Entity == mLastEntity && ReferenceEquals(mLastParameters, parameters) && !forceUpdate)
                return;

            mLastEntity = VisualEntity.Entity;
            mLastParameters = parameters;

            // For the skill with this id, when an evaluation result exists, the parameters object
            // itself is changed before the ranges are computed. It may be the same object held by
            // the last mouse evaluation and by mLastParameters.
            if (mActiveSkill.Skill != null && mActiveSkill.Skill.Id == 1376266
                && mActiveSkill.GetEvaluationResultResult() != null && parameters != null)
            {
                parameters.ReducedSkillRange = 4.0f;
            }

            // Only entities controlled by this player get calculated ranges; all others get the
            // empty ranges.
            ReachableRanges = IsControlledByMyPlayer
                                  ? mReachableRangesCalculator.GetReachableRanges(VisualEntity.Entity, parameters)
                                  : ReachableRanges.Empty;
            InvokeStateChanged(EventArgs.Empty);
        }

        private bool ActiveSkillEqualsLastResult()
        {
            // Relies on the caller having checked that LastMousePositionEvaluatorResult is not
            // null.
            return mActiveSkill.Skill != null && mActiveSkill.Skill.Activity.Id == mActiveSkill.LastMousePositionEvaluatorResult.ActivityId;
        }

        public void UpdateActiveSkill(SkillDefinition skill, Entity executingEntity, bool isDefault = false)
        {
            mActiveSkill.Update(VisualEntity, skill, executingEntity, isDefault);
        }

        public void UpdateActiveSkill(int skillIndex, Entity executinEntity)
        {
            if (VisualEntity == null)
                return;

            var loadout = VisualEntity.Entity.GetComponent<SkillLoadoutComponent>();
            // Out-of-range indexes are ignored; for example, with three available skills, index 3
            // or -1 returns without changing the skill.
            if (skillIndex < 0 || loadout.AvailableSkills.Count <= skillIndex)
                return;

            var defaultSkill = loadout.AvailableSkills[skillIndex];
            mActiveSkill.Update(VisualEntity, defaultSkill, executinEntity);
        }

        public void CycleMovementMode()
        {
            mActiveSkill.CycleMovementMode();
        }

        public void CycleSkillConfiguration()
        {
            mActiveSkill.CycleSkillConfiguration();
        }

        public void SkillActivated()
        {
            mActiveSkill.SkillActivated();
        }

        public void OnMousePositionChanged(PointerPosition position)
        {
            // Storing the position lets a later SetActiveEntity pick a skill for the hovered cell.
            mPointerPosition = position;
            mActiveSkill.OnPointerPositionChange(position);
            mActiveBattleContextSkills.UpdateTargetPosition(position.CellCoordinate);
        }

        public void OnBusy()
        {
            mActiveBattleContextSkills.OnBusy();
        }

        public void OnReady()
        {
            mActiveBattleContextSkills.OnReady();
        }

        public event EventHandler OnActiveEntityChanged
        {
            add { mOnActiveEntityChanged.Add(value); }
            remove { mOnActiveEntityChanged.Remove(value); }
        }

        public event EventHandler OnReachableRangesChanged
        {
            add { mOnReachableRangesChanged += value; }
            remove { mOnReachableRangesChanged -= value; }
        }

        public event EventHandler OnSelectedItemChanged
        {
            add { mOnSelectedItemChanged += value; }
            remove { mOnSelectedItemChanged -= value; }
        }

        public ActivityEvaluationResult FirstSuccessfullDryRunForAllVisibleEntitiesDetailed(int activityId, int skillConfiguration)
        {
            // Entities without a TeamComponent get no candidates and fall through to the null
            // return.
            TeamComponent teamComponent;
            if (Entity.TryGetComponent(out teamComponent))
            {
                IEnumerable<Entity> entitiesAround = teamComponent.Team.Members;
                DetectionComponent detection;
                if (Entity.TryGetComponent(out detection))
                {
                    // Union merges visible nearby agents with team members and yields each entity
                    // only once.
                    entitiesAround = entitiesAround.Union(detection.VisibleAgentsNear);
                }

                // The activity context is built once and shared by every dry run in the loop.
                var activityContext = mSkillSystem.GetSkillConfigurationActivityContext(activityId, skillConfiguration);
                foreach (var visibleAgent in entitiesAround)
                {
                    if (visibleAgent.IsAgentDespawned())
                        continue;
                    // Each candidate is tried as the target at its own grid position; the first
                    // success in enumeration order is returned, and later candidates are not
                    // tried.
                    var result = mActivitySystemDryRunner.DryRunActivity(activityId, activityContext, Entity, visibleAgent.GetAgentGridPosition(), visibleAgent);
                    if (result.SkillWasSuccessful)
                        return result;
                }
            }
            return null;
        }

        public bool DryRunSkillSuccessfulForAllVisibleEntities(int activityId, int skillConfiguration)
        {
            var result = FirstSuccessfullDryRunForAllVisibleEntitiesDetailed(activityId, skillConfiguration);
            // True only when some candidate's dry run succeeded.
            return result != null && result.SkillWasSuccessful;
        }

        public BaseCostsAndConditionsEvaluationResult AreBaseCostsAndConditionsAffordable(IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, int activityId,
                                                                                          int skillConfiguration, ActionCost previousCosts, Entity executingEntity = null)
        {
            // With nothing selected there is nothing to charge, so the evaluation reports success.
            if (Entity == null)
            {
                return BaseCostsAndConditionsEvaluationResult.CreateSuccess();
            }

            // Null costs or conditions become the null objects, so a caller can check costs alone
            // or conditions alone.
            var result = mActivitySystemDryRunner.EvaluateBaseCostsAndConditions(costs ?? sNoCost, conditions ?? sNoCondition, Entity, activityId, skillConfiguration, previousCosts, executingEntity);
            return result;
        }

        public bool AreBaseCostsAffordableForSelectedWeapon(IActivityCost<ActivityParameters> costs, int activityId, int skillConfiguration, ActionCost previousCosts)
        {
            // Passes the always-true condition, so only costs decide the result.
            return AreBaseCostsAndConditionsAffordable(costs, sNoCondition, activityId, skillConfiguration, previousCosts).WasSuccessful;
        }

        public bool AreBaseCostsAndConditionsAffordableForSelectedWeapon(IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, int activityId, int skillConfiguration,
                                                                         ActionCost previousCosts)
        {
            return AreBaseCostsAndConditionsAffordable(costs, conditions, activityId, skillConfiguration, previousCosts).WasSuccessful;
        }

        public bool SelectionWithinBounds(IntVector2D target)
        {
            // Without an active skill, no target is in bounds.
            if (ActiveSkill.Skill == null)
                return false;

            // Stays invalid when the entity has no position component.
            IntVector2D casterPos = IntVector2D.InvalidVector;
            if (Entity.TryGetComponent<IPositionComponent>(out var position))
            {
                casterPos = position.GridPosition;
            }

            ISelectionInformationSource preCalc = ActiveSkill.Skill.Activity.PreCalculation as ISelectionInformationSource;

            // Bounds are checked only for skills whose pre-calculation centres the area on the
            // caster; in that case the target must lie in the area evaluated at the caster's cell,
            // and every other skill accepts any target.
            if (preCalc != null && preCalc.UseSourceEntityAsSkillCenter())
                return ActiveSkill.EvaluateTargetPosition(casterPos, null).TargetArea.Contains(target);
            return true;
        }

        public ISkillLoadoutComponent GetCurrentSkillLoadout()
        {
            if (VisualEntity == null || VisualEntity.Entity == null)
                return null;

            // Returns whatever TryGetComponent leaves in the out value when the component is
            // missing, so callers such as SetCurrentDefaultSkill check for null.
            VisualEntity.Entity.TryGetComponent<ISkillLoadoutComponent>(out var skillLoadoutComponent);
            return skillLoadoutComponent;
        }

        public void Dispose()
        {
            (mActiveSkill as IDisposable)?.Dispose();
            mActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mActiveSkill.OnConfigurationChanged -= OnSkillConfigurationChanged;
            mActiveSkill.OnMousePositionSkillResultChanged -= OnMousePositionSkillResultChanged;
            mSelectedItemSkill.Dispose();
        }

        private void OnMousePositionSkillResultChanged(object sender, EventArgs e)
        {
            UpdateReachableRanges();
        }

        private void OnSkillConfigurationChanged(object sender, EventArgs e)
        {
            UpdateReachableRanges();
        }

        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            // Only changes raised by an ActiveSkill instance trigger the update, and they always
            // force a recompute past the cache.
            if (sender is ActiveSkill)
            {
                UpdateReachableRanges(true);
            }
        }

        private void ResetSkillConfigs(Entity entity)
        {
            if (entity.TryGetComponent<SkillConfigStorageComponent>(out var storage))
            {
                var skillConfigTable = storage.GetEntries();
                // Walks the stored skills by index from the last key to the first, letting each
                // skill's configuration selection react to the selection change for this entity.
                for (int i = skillConfigTable.Keys.Count - 1; i >= 0; i--)
                {
                    var skill = skillConfigTable.Keys.ElementAt(i);
                    skill.SkillConfigurationSelection.OnActiveEntityChanged(entity, skill);
                }
            }
        }

        private void InvokeActiveEntityChanged(EventArgs eventArgs)
        {
            // Running from the end calls later subscribers first and lets a handler unsubscribe
            // itself without skipping the handlers still to run.
            for (var i = mOnActiveEntityChanged.Count - 1; i >= 0; i--)
                mOnActiveEntityChanged[i](this, eventArgs);
        }

        public void InvokeSelectedItemChanged()
        {
            // Copying to a local means a handler removed on another thread between the check and
            // the call cannot cause a null invocation.
            var handler = mOnSelectedItemChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void InvokeStateChanged(EventArgs eventArgs)
        {
            var handler = mOnReachableRangesChanged;
            if (handler != null)
                handler(this, eventArgs);
        }
    }
}
