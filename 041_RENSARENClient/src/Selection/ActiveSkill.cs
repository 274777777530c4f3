/*
 * Tracks the skill a player has selected for one source entity and keeps its derived state
 * current: the configuration index, the skill kind flags, the available targets and the evaluation
 * at the pointer's cell. Update is the hub. It compares the new source, skill and executing entity
 * with the cached ones and notifies the skill's configuration selection of changes. It then
 * re-reads the stored configuration index, refreshes targets and the cursor evaluation, and raises
 * change events. Pointer moves feed OnPointerPositionChange, which evaluates through
 * EvaluateTargetPosition's one-entry cache. Cycling and auto-selection methods store a
 * configuration or pick a skill, then call Update again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Selection
{ 
    /// <summary>
    /// Holds the selection state for one source at a time. Every field below is replaced together
    /// inside Update, so they always describe the same skill, source and configuration after Update
    /// returns.
    /// </summary>
    public class ActiveSkill : Client.Visualization.IUpdatableActiveSkill, IActiveSkill, IDisposable
    {

        private readonly IRuntimeGrid mRuntimeGrid;
        private readonly ITargetEvaluator mTargetEvaluator;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IStaticData mStaticData;
        private readonly ILocomotionSystem mLocomotionSystem;
        /// <summary>
        /// Cached result of the last EvaluateTargetPosition call. It is reused while the position,
        /// entity and configuration index are unchanged, and set to null by Update to force a fresh
        /// evaluation.
        /// </summary>
        private ActivityEvaluationResult mEvaluatorResult;
        /// <summary>
        /// Set by SkillActivated so that the next Update runs fully even when nothing else changed;
        /// cleared at the end of Update.
        /// </summary>
        private bool mNeedsSkillUpdate = false;
        /// <summary>
        /// Configuration index that mEvaluatorResult was computed for; part of the cache key in
        /// EvaluateTargetPosition.
        /// </summary>
        private int mPreviousSkillConfiguration;
        private Entity mPreviousTargetEntity;
        /// <summary>
        /// Target cell that mEvaluatorResult was computed for; Update resets it so the next
        /// evaluation cannot match a stale cell.
        /// </summary>
        private IntVector2D mPreviousTargetPosition = IntVector2D.InvalidVector;
        /// <summary>
        /// Visual entity whose Entity is passed as the source to every evaluation and to the
        /// configuration selection callbacks; null means no active skill context.
        /// </summary>
        private IGenericVisualEntity mSource;

        /// <summary>
        /// Payload of OnConfigurationChanged. Update raises that event only when the configuration
        /// index changed and CurrentConfiguration resolves to a non-null configuration.
        /// </summary>
        public class ConfigurationChangedEventArgs : EventArgs
        {
            public SkillConfiguration Config { get; }

            public ConfigurationChangedEventArgs(SkillConfiguration config)
            {
                this.Config = config;
            }
        }

        /// <summary>
        /// Starts empty and is replaced by the evaluator's own instance in
        /// EvaluateAvailableTargets, so callers holding an old reference do not see later results.
        /// </summary>
        public SkillTargetResults<IGenericVisualEntity> TargetResults { get; private set; } = new SkillTargetResults<IGenericVisualEntity>();

        public ActiveSkill(ITargetEvaluator targetEvaluator, IGameworldInstance gameworldInstance)
        {
            this.mStaticData = gameworldInstance.StaticData;
            this.mLocomotionSystem = gameworldInstance.LocomotionSystem;
            this.mTargetEvaluator = targetEvaluator;
            this.mGameworldInstance = gameworldInstance;
            this.mRuntimeGrid = gameworldInstance.RuntimeGrid;
        }

        /// <summary>
        /// Prefers a non-empty configuration name, then the skill name, and returns an empty string
        /// when no skill is set.
        /// </summary>
        public string Name
        {
            get
            {
                if ((this.CurrentConfiguration != null) && (!string.IsNullOrEmpty(this.CurrentConfiguration.Name)))
                {
                    return this.CurrentConfiguration.Name;
                }

                if (this.Skill != null)
                {
                    return this.Skill.Name;
                }

                return string.Empty;
            }
        }

        public event EventHandler OnActiveSkillChanged;
        public event EventHandler OnConfigurationChanged;
        public event EventHandler OnTargetsChanged;
        /// <summary>
        /// Returns null whenever the index is outside the skill's configuration list. For example,
        /// index -1 (no source or no skill) gives null, and with 3 configurations index 3 also
        /// gives null.
        /// </summary>
        public SkillConfiguration CurrentConfiguration
        {
            get
            {
                if ((this.Skill != null) && (this.SkillConfigurationIndex >= 0) &&
                    (this.SkillConfigurationIndex < this.Skill.Configurations.Count))
                {
                    return this.Skill.Configurations[this.SkillConfigurationIndex];
                }

                return null;
            }
        }

        /// <summary>
        /// Reads through TargetResults at each access, so it reflects whichever results instance is
        /// current.
        /// </summary>
        public Dictionary<IGenericVisualEntity, ActivityEvaluationResult> SuccessfullTargets => this.TargetResults.Successful;
        public PointerPosition PreviousPointerPosition { get; private set; }
        public SkillDefinition Skill { get; private set; }
        public Entity ExecutingEntity { get; private set; }
        public bool HasMultipleSkillConfigurations { get; private set; }
        public int SkillConfigurationIndex { get; private set; }
        public ITriggerActivityContext SkillConfigurationActivityContext { get; private set; }
        public bool IsInventorySkill { get; private set; }
        public bool IsAoESkill { get; private set; }
        public bool IsPositionSkill { get; private set; }
        public bool IsSingleTargetSkill { get; private set; }
        /// <summary>
        /// Passed in by callers of Update; SelectSkillFor sets it to true. A change in this flag
        /// alone counts as a skill change in Update.
        /// </summary>
        public bool IsDefaultSkillSelected { get; private set; }
        /// <summary>
        /// A result set through SetActiveTargetResult overrides the pointer-derived one. The setter
        /// writes only the pointer-derived backing field, so assigning null here does not clear an
        /// active target result.
        /// </summary>
        public ActivityEvaluationResult LastMousePositionEvaluatorResult
        {
            get
            {
                if (mActiveTargetResult != null)
                {
                    return mActiveTargetResult;
                }
                return mLastMousePositionEvaluatorResult;
            }

            private set
            {
                mLastMousePositionEvaluatorResult = value;
            }
        }

        /// <summary>
        /// Refreshes all cached skill state for a new or unchanged combination of source, skill and
        /// executing entity. The index comes from the skill's configuration selection for the new
        /// source. Unless something changed or SkillActivated was called, it returns without side
        /// effects. Otherwise it re-evaluates targets and the cursor result and raises events in a
        /// fixed order: active skill changed, configuration changed when the index moved, then
        /// active skill updated.
        /// </summary>
        public void Update(IGenericVisualEntity newSource, SkillDefinition newSkill, Entity newExecutingEntity, bool isDefault = false)
        {
            // Compared before the property is overwritten; after the next assignment the old value
            // is gone.
            bool isDefaultChanged = (IsDefaultSkillSelected != isDefault);

            IsDefaultSkillSelected = isDefault;

            bool sourceChanged = (this.mSource != newSource);
            bool skillChanged = (newSkill != this.Skill) || isDefaultChanged;
            bool executingEntityChanged = (newExecutingEntity != this.ExecutingEntity);
            // Call the skill configuration selection callbacks, if the skill and source have changed
            if ((this.Skill != null) && (this.mSource != null))
            {
                // These callbacks run before the fields are overwritten, so they receive the
                // previous skill and previous source entity. The selection of the outgoing skill
                // is notified, not that of the new one.
                if (skillChanged)
                {
                    this.Skill.SkillConfigurationSelection.OnSkillChanged(this.mSource.Entity, this.Skill);
                }

                if (executingEntityChanged)
                {
                    this.Skill.SkillConfigurationSelection.OnExecutingEntityChanged(this.mSource.Entity, this.Skill);
                }

                if (sourceChanged)
                {
                    this.Skill.SkillConfigurationSelection.OnActiveEntityChanged(this.mSource.Entity, this.Skill);
                }
            }

            // The stored index is read fresh on every call, so a value stored by
            // SetSkillConfiguration takes effect through this line. With no skill or no source the
            // index is -1.
            int skillConfigurationIndex = ((newSkill != null) && (newSource != null)) ? newSkill.SkillConfigurationSelection.GetStoredConfig(newSkill, newSource.Entity) : -1;

            // For example, going from no skill (-1) to a skill whose stored index is 0 counts as
            // an index change.
            bool skillConfigIndexHasChanged = (this.SkillConfigurationIndex != skillConfigurationIndex);

            // Check all conditions and exit early is there were no changes.
            if (!executingEntityChanged && !skillChanged && !sourceChanged && !skillConfigIndexHasChanged && !this.mNeedsSkillUpdate)
            {
                return;
            }

            // A different source, index or executing entity invalidates the pointer evaluation; a
            // skill change alone keeps it until UpdateLastMousePositionEvaluatorResult replaces it
            // below.
            if (sourceChanged || skillConfigIndexHasChanged || executingEntityChanged)
            {
                LastMousePositionEvaluatorResult = null;
            }

            // Runs with the new arguments because the fields still hold the old values at this
            // point.
            EvaluateAvailableTargets(newSource, newSkill, skillConfigurationIndex);

            // Cache skill
            this.mSource = newSource;
            this.SkillConfigurationIndex = skillConfigurationIndex;
            // A negative index or a missing skill yields the null context object rather than a
            // lookup in static data.
            this.SkillConfigurationActivityContext = ((this.SkillConfigurationIndex < 0) || (newSkill == null)) ? NullTriggerActivityContext.Instance : this.mStaticData.GetSkillConfigurationActivityContext(newSkill.Id, this.SkillConfigurationIndex);
            this.Skill = newSkill;
            this.ExecutingEntity = newExecutingEntity;

            // Skill is an AoE skill (areaOfEffect activity is valid)
            this.IsAoESkill = (newSkill != null) && newSkill.Activity.IsAoEActivity();

            // Skills that have an InventoryOwner activity are those that use the inventory.
            this.IsInventorySkill = (newSkill != null) && newSkill.Activity.IsInventoryOwnerActivity();
            // Skill is a position skill (movement activity is valid)
            this.IsPositionSkill = (newSkill != null) && newSkill.Activity.IsPositionActivity();
            this.IsSingleTargetSkill = (newSkill != null) && newSkill.Activity.IsSingleTargetActivity();

            // Reset the cached coordinate, so that after a skill update this will always be reevaluated.
            this.mPreviousTargetPosition = new IntVector2D(-1, -1);

            // With a null skill or null configuration list the comparison is against null and
            // yields false.
            this.HasMultipleSkillConfigurations = newSkill?.Configurations?.Count > 1;

            // Clearing the cached evaluation makes the next EvaluateTargetPosition call recompute
            // for the new skill, even at the same cell.
            this.mPreviousTargetEntity = null;
            this.mEvaluatorResult = null;

            if(skillConfigIndexHasChanged)
            {
                LastMousePositionEvaluatorResult = null;
            }

            // Re-evaluates at the last known pointer position with the new skill, and may raise
            // the mouse position result event before the skill events below.
            UpdateLastMousePositionEvaluatorResult();

            InvokeActiveSkillChanged(EventArgs.Empty);

            // ConfigurationChanged follows ActiveSkillChanged, so its listeners already see the
            // new Skill and index.
            if(skillConfigIndexHasChanged && CurrentConfiguration != null)
                InvokeConfigurationChanged(new ConfigurationChangedEventArgs(CurrentConfiguration));

            // Cleared only after the change events, so an identical later Update returns early
            // until SkillActivated sets it again.
            this.mNeedsSkillUpdate = false;

            InvokeActiveSkillUpdated(EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds TargetResults for a skill and source. Only sources with a grid or node graph
        /// position and skills whose target selection is entity based get evaluator results. In
        /// every other case the results stay empty.
        /// </summary>
        public void EvaluateAvailableTargets(IGenericVisualEntity newSource, SkillDefinition newSkill, int newSkillConfigurationIndex)
        {
            // Clearing first guarantees empty results for every path that does not assign new
            // results below.
            this.TargetResults.Clear();

            if ((newSkill != null) && (newSource != null))
            {
                //IF SOURCE IS A CHARACTER:
                if (newSource.Entity.HasComponent<IPositionComponent>() || (newSource != null && newSource.Entity.HasComponent<NodeGraphPositionComponent>()))
                {
                    if (ActivityExtensions.IsSelectionTypeEntityBased(ActivityExtensions.FindTargetSelection(newSkill.Activity).SelectionType))
                    {
                        // Replaces the instance rather than filling the existing one.
                        this.TargetResults = mTargetEvaluator.GetAvailableTargetResults(newSource, newSkill, newSkillConfigurationIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each target entity of the given dictionary to the Unity log.
        /// </summary>
        private void PrintTargets(Dictionary<IGenericVisualEntity, ActivityEvaluationResult> targetResultsAll)
        {
            foreach (var t in targetResultsAll.Keys)
            {
                Debug.Log("target: " + t.Entity);
            }
        }

        /** on the world map, players shoudl be able to double click with only one single skill on the
         * cursor to trigger currently assigned default skills. On the battle map we want to make sure that
         * when autoCursor settings are enabled that the default action will be used before the Basic attack
         * skill is being executed. this is the main skill of this method, currently.
         */
        public SkillDefinition SelectSkillFor(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity)
        {
            // Unlike the core method, this also makes the chosen skill active. It passes a null
            // executing entity and marks the selection as a default skill.
            SkillDefinition selectedSkill = SelectSkillForCore(currentVisualEntity, cellCoordinates, targetEntity);
            this.Update(currentVisualEntity, selectedSkill, null, true);

            return selectedSkill;
        }

        /// <summary>
        /// Runs the same selection as SelectSkillFor and returns its result without calling Update,
        /// so the active skill state is left unchanged.
        /// </summary>
        public SkillDefinition SelectSkillForAsync(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity)
        {
            return SelectSkillForCore(currentVisualEntity, cellCoordinates, targetEntity);
        }
        
        /// <summary>
        /// Picks a skill for the given cell and target entity in three tiers. First choice is the
        /// highest-priority default-tagged skill whose dry run succeeded. Next is the
        /// highest-priority default-tagged skill whose failed dry run still concerned the target.
        /// Last is the loadout's current default skill. A source without a position component, or
        /// without a loadout, yields null.
        /// </summary>
        public SkillDefinition SelectSkillForCore(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity)
        {
            SkillDefinition selectedSkill = null;

            // main path: only run this auto selection code if on world map (agent entries is not null)
            if (currentVisualEntity != null && (currentVisualEntity.Entity.HasComponent<IPositionComponent>() || (currentVisualEntity != null && currentVisualEntity.Entity.HasComponent<NodeGraphPositionComponent>())))
            {
                // Fallback candidate: a default-tagged skill whose dry run failed but still
                // involved the target, kept apart from successful picks.
                SkillDefinition firstSkillFound = null;

                SkillLoadoutComponent skillLoadOutComponent = (currentVisualEntity != null) ? currentVisualEntity.Entity.GetComponent<SkillLoadoutComponent>() : null;

                if (skillLoadOutComponent != null)
                {
                    // Interaction skill ids come from the grid cell under the pointer; off-grid
                    // cells give an empty list, so only the loadout pass below can select.
                    List<int> interactionSkills = GetInteractionSkills(cellCoordinates);

                    foreach (int interactionSkillId in interactionSkills)
                    {
                        var skillDef = GetSkillDefinition(interactionSkillId);
                        if (skillDef != null)
                        {
                            // Only skills with a strictly higher priority than the current pick
                            // are tried. For example, with a pick of priority 5, a skill of
                            // priority 5 is skipped and one of 6 is tested.
                            if ((selectedSkill == null) || (selectedSkill.DefaultSkillPriority < skillDef.DefaultSkillPriority))
                            {

                                // Only skills tagged for the world map or battle default role are
                                // candidates.
                                bool isWorldMapDefaultSkill = skillDef.Tags.Contains("WorldMapDefaultSkill");
                                bool isBattleDefaultSkill = skillDef.Tags.Contains("BattleDefaultSkill");
                                if (isWorldMapDefaultSkill || isBattleDefaultSkill)
                                {
                                    // The dry run uses the configuration stored for this skill and
                                    // source, not the active skill's index.
                                    int cfgIndex = skillDef.SkillConfigurationSelection.GetStoredConfig(skillDef, currentVisualEntity.Entity);
                                    ITriggerActivityContext triggerActivityContext = mStaticData.GetSkillConfigurationActivityContext(skillDef.Id, cfgIndex);
                                    var dryRunResult = mTargetEvaluator.GetResult(skillDef.Activity, triggerActivityContext, currentVisualEntity.Entity, cellCoordinates, targetEntity, ExecutingEntity);

                                    if (dryRunResult != null)
                                    {
                                        if (dryRunResult.SkillWasSuccessful)
                                        {
                                            selectedSkill = skillDef;
                                        }
                                        else if (dryRunResult.TargetWorkspaces.Contains(targetEntity) || targetEntity == null)
                                        {
                                            // With no target entity, a failure is ignored when
                                            // some failed conditions are not costs and no failure
                                            // details exist. For example, 2 failed conditions of
                                            // which 1 is a cost gives counts 1 and 2; with no
                                            // details the skill is skipped. If all failed
                                            // conditions are costs, the skill stays a fallback
                                            // candidate.
                                            bool skipAsFailureIsIrrelevantForDefaultSkill = false;
                                            if (targetEntity == null)
                                            {
                                                int costCount = dryRunResult.FailedConditions.OfType<IActivityCost<ActivityParameters>>().Count();
                                                int totalCount = dryRunResult.FailedConditions.Count();
                                                if (costCount != totalCount)
                                                {
                                                    if (!dryRunResult.FailedConditionDetails.Any())
                                                    {
                                                        skipAsFailureIsIrrelevantForDefaultSkill = true;
                                                    }
                                                }
                                            }

                                            if (!skipAsFailureIsIrrelevantForDefaultSkill)
                                            {
                                                //store the skill even if its not successfull but related to the activity target at least
                                                if ((firstSkillFound == null) || (skillDef.DefaultSkillPriority > firstSkillFound.DefaultSkillPriority))
                                                {
                                                    firstSkillFound = skillDef;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Second pass, only when a target entity is given. It dry-runs default-tagged
                    // loadout skills directly through the activity system. AoE and position skills
                    // are skipped. Even a successful run must list the target among its workspaces
                    // to be selected.
                    if (targetEntity != null)
                    {
                        foreach (SkillDefinition skillDef in skillLoadOutComponent.AvailableSkills)
                        {
                            // The priority bar may already have been raised by a skill chosen in
                            // the interaction pass, so a loadout skill replaces it only with a
                            // strictly higher priority.
                            if ((selectedSkill == null) || (selectedSkill.DefaultSkillPriority < skillDef.DefaultSkillPriority))
                            {
                                if (!skillDef.Activity.IsAoEActivity() && !skillDef.Activity.IsPositionActivity())
                                {
                                    bool isWorldMapDefaultSkill = skillDef.Tags.Contains("WorldMapDefaultSkill");
                                    bool isBattleDefaultSkill = skillDef.Tags.Contains("BattleDefaultSkill");
                                    if (isWorldMapDefaultSkill || isBattleDefaultSkill)
                                    {
                                        int cfgIndex = skillDef.SkillConfigurationSelection.GetStoredConfig(skillDef, currentVisualEntity.Entity);
                                        ITriggerActivityContext triggerActivityContext = mStaticData.GetSkillConfigurationActivityContext(skillDef.Id, cfgIndex);
                                        var dryRunResult = DryRun(currentVisualEntity, cellCoordinates, targetEntity, skillDef, triggerActivityContext);
                                        
                                        if (dryRunResult != null)
                                        {
                                            if (dryRunResult.SkillWasSuccessful && dryRunResult.TargetWorkspaces.Contains(targetEntity)) 
                                            { 
                                                selectedSkill = skillDef;
                                            }
                                            else if (dryRunResult.TargetWorkspaces.Contains(targetEntity))
                                            {
                                                if ((firstSkillFound == null) || (skillDef.DefaultSkillPriority > firstSkillFound.DefaultSkillPriority))
                                                {
                                                    firstSkillFound = skillDef;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // Resolution order: a successful pick, then the best failed-but-related
                    // candidate, then the loadout's current default skill.
                    selectedSkill = selectedSkill ?? firstSkillFound ?? skillLoadOutComponent.CurrentDefaultSkill;
                }
            }

            return selectedSkill;
        }

        /// <summary>
        /// Builds dry-run parameters with the source entity as executor and runs the activity
        /// without applying it.
        /// </summary>
        private ActivityEvaluationResult DryRun(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity, SkillDefinition skillDefinition, ITriggerActivityContext activityContext)
        {
            ActivityParameters parameters = mGameworldInstance.ActivitySystem.CreateParametersWithExecutingEntity(skillDefinition.Activity, currentVisualEntity.Entity, cellCoordinates, activityContext, ActivityUsage.DryRun, targetEntity);
            return mGameworldInstance.ActivitySystem.DryRunActivityWithParameters(parameters, skillDefinition.Activity);
        }

        /// <summary>
        /// Returns the evaluation of the active skill at a cell and entity, or null without a
        /// source or skill. Sources lacking both position components get a fresh, unsuccessful
        /// result with empty workspaces that is not cached. Otherwise the last result is reused
        /// while cell, entity and configuration index match, so repeated calls return the same
        /// instance.
        /// </summary>
        public ActivityEvaluationResult EvaluateTargetPosition(IntVector2D targetPosition, Entity targetEntity)
        {
            if (this.mSource == null || this.Skill == null)
            {
                return null;
            }

            // Evaluate for character skills
            if (!this.mSource.Entity.HasComponent<IPositionComponent>())
            {
                // The null-conditional compare is true only when the component is confirmed
                // missing.
                if (this.mSource?.Entity.HasComponent<NodeGraphPositionComponent>() == false)
                {
                    return new ActivityEvaluationResult()
                    {
                        ActivityId = this.Skill.Activity.Id,
                        Source = this.mSource.Entity,
                        OriginalTargetPosition = targetPosition,
                        TargetPosition = targetPosition,
                        SkillWasSuccessful = false,
                        SourceWorkspace = new SourceCalculationWorkspace(),
                        FailedConditions = new List<ICondition<ActivityParameters>>(),
                        TargetWorkspaces = new TargetWorkspaces(),
                    };
                }
            }
            // Any difference in the cache key forces recomputation; all three key fields are
            // stored before the evaluator runs.
            if (this.mEvaluatorResult == null || targetPosition != this.mPreviousTargetPosition || targetEntity != this.mPreviousTargetEntity || this.mPreviousSkillConfiguration != this.SkillConfigurationIndex)
            {
                this.mPreviousTargetPosition = targetPosition;
                this.mPreviousTargetEntity = targetEntity;
                this.mPreviousSkillConfiguration = this.SkillConfigurationIndex;
                var triggerActivityContext = mStaticData.GetSkillConfigurationActivityContext(this.Skill.Id, this.SkillConfigurationIndex);
                this.mEvaluatorResult = this.mTargetEvaluator.GetResult(this.Skill.Activity, triggerActivityContext, this.mSource.Entity, targetPosition, targetEntity, this.ExecutingEntity);
            }

            return mEvaluatorResult;
        }

        /// <summary>
        /// Result supplied from outside that takes priority over the pointer evaluation in
        /// LastMousePositionEvaluatorResult until set back to null.
        /// </summary>
        private ActivityEvaluationResult mActiveTargetResult = null;
        public void SetActiveTargetResult(ActivityEvaluationResult result)
        {
            mActiveTargetResult = result;
        }


        /// <summary>
        /// Advances the movement skill's stored configuration for the current source and returns
        /// the new index. It returns 0 without a source or active skill. If the next configuration
        /// fails its base costs or conditions, the source barks the skill's failure reference when
        /// one is set, and the index falls back to 0.
        /// </summary>
        public int CycleMovementMode()
        {
            if (this.mSource == null || this.Skill == null)
            {
                return 0;
            }

            // find the correct skill for movement
            var movementSkill = mStaticData.GameData.Skills[22];
            var movementSkillConfigurationSelection = movementSkill.SkillConfigurationSelection;

            // The stored index is looked up with a null skill argument and only the source entity.
            int cfgIncrement = movementSkillConfigurationSelection.GetStoredConfig(null, mSource.Entity);
            int configsCount = movementSkill.Configurations.Count;
            // Wraps around the configuration list. For example, with 3 configurations a stored 2
            // becomes 0 and a stored 0 becomes 1.
            int nextSkillConfigurationIndex = (cfgIncrement + 1) % configsCount;

            // Checks only the activity's base cost and condition for the candidate index, with a
            // fresh cost accumulator.
            bool conditionFailed  = mGameworldInstance.ActivityDryRunner.EvaluateBaseCostsAndConditions(
                movementSkill.Activity.Cost,
                movementSkill.Activity.Condition,
                this.mSource.Entity,
                movementSkill.Id,
                nextSkillConfigurationIndex,
                new ActionCost(), null).ConditionsFailed;

            if(conditionFailed)
            {
                string reference = movementSkill.FailedSkillConfigurationBarkReference;
                if(!String.IsNullOrEmpty(reference))
                {
                    // Only character and world map agent views can bark; other source types skip
                    // the message silently.
                    if( this.mSource is CharacterView)
                    {
                        ( this.mSource as CharacterView).Bark( this.mGameworldInstance, reference);
                    }

                    if( this.mSource is WorldMapAgentView)
                    {
                        ( this.mSource as WorldMapAgentView).Bark( this.mGameworldInstance, reference);
                    }

                }
                nextSkillConfigurationIndex = 0;
            }

            // Stores the index and re-runs Update; with a null result no second reset to 0 happens
            // inside SetSkillConfiguration.
            SetSkillConfiguration(nextSkillConfigurationIndex, null, movementSkillConfigurationSelection);

            return nextSkillConfigurationIndex;
        }


        /// <summary>
        /// Advances the active skill's configuration and returns the resulting index, or the
        /// current index when nothing changes. Skills with a movement configuration selection are
        /// left alone here, since CycleMovementMode handles them. Without a pointer evaluation,
        /// only skills that show a movement range cycle at all.
        /// </summary>
        public int CycleSkillConfiguration()
        {
            if (this.Skill == null || this.mSource == null)
            {
                return this.SkillConfigurationIndex;
            }

            if (this.Skill.SkillConfigurationSelection is MovementConfigurationSelection)
            {
                return this.SkillConfigurationIndex;
            }

            // Includes an active target result set through SetActiveTargetResult, since the getter
            // prefers it.
            var result = this.LastMousePositionEvaluatorResult;
            if (result != null)
            {
                // For example, index 1 of 2 configurations wraps to 0.
                int nextSkillConfigurationIndex = (this.SkillConfigurationIndex + 1) % this.Skill.Configurations.Count;

                // When the selection asks for a dry run, the next configuration is evaluated at
                // the same target position and entity as the current pointer result.
                if (this.Skill.SkillConfigurationSelection.DryRunOnCycle())
                {
                    var triggerActivityContext = mStaticData.GetSkillConfigurationActivityContext(this.Skill.Id, nextSkillConfigurationIndex);
                    ActivityEvaluationResult dryRunResult = this.mTargetEvaluator.GetResult(this.Skill.Activity, triggerActivityContext, this.mSource.Entity, result.TargetPosition, result.Target, this.ExecutingEntity);
                    if ( dryRunResult.SkillWasSuccessful == false)
                    {
                        string reference = this.Skill.FailedSkillConfigurationBarkReference;
                        if(!String.IsNullOrEmpty(reference))
                        {
                            if( this.mSource is CharacterView)
                            {
                                ( this.mSource as CharacterView).Bark( this.mGameworldInstance, reference);
                            }

                            if( this.mSource is WorldMapAgentView)
                            {
                                ( this.mSource as WorldMapAgentView).Bark( this.mGameworldInstance, reference);
                            }

                        }

                        // Range-showing skills keep the failing index so its range can still be
                        // displayed; other skills fall back to configuration 0.
                        if(this.Skill.Activity.VisualizationFlags.ShowMovementRange.ShowMaximumRange || this.Skill.Activity.VisualizationFlags.ShowMovementRange.ShowMinimumRange)
                        {
                            this.SetSkillConfiguration(nextSkillConfigurationIndex, result, this.Skill.SkillConfigurationSelection);
                        }
                        // If the the value has been rejected
                        else
                        {
                            nextSkillConfigurationIndex = 0;
                        }
                    }
                }

                // If the pointer result passed in was itself unsuccessful and the selection
                // dry-runs on cycle, SetSkillConfiguration afterwards resets the stored index to
                // 0.
                this.SetSkillConfiguration(nextSkillConfigurationIndex, result, this.Skill.SkillConfigurationSelection);

                return nextSkillConfigurationIndex;
            }

            // Without a pointer evaluation, only range-showing skills advance, and no dry run is
            // done.
            if (   this.Skill.Activity.VisualizationFlags.ShowMovementRange.ShowMaximumRange
                || this.Skill.Activity.VisualizationFlags.ShowMovementRange.ShowMinimumRange)
            {
                int nextSkillConfigurationIndex = (this.SkillConfigurationIndex + 1) % this.Skill.Configurations.Count;
                this.SetSkillConfiguration(nextSkillConfigurationIndex, result, this.Skill.SkillConfigurationSelection);

                return nextSkillConfigurationIndex;
            }

            return this.SkillConfigurationIndex;
        }

        /// <summary>
        /// Forces the next Update to run fully even if source, skill and index are unchanged.
        /// </summary>
        public void SkillActivated()
        {
            this.mNeedsSkillUpdate = true;
        }

        public event EventHandler OnActiveSkillUpdated;
        /// <summary>
        /// Handlers are kept in a plain list instead of a delegate field so they can be copied
        /// before invocation.
        /// </summary>
        public event EventHandler OnMousePositionSkillResultChanged
        {
            add
            {
                this.mOnMousePositionsSkillResultChanged.Add(value);
            }
            remove
            {
                this.mOnMousePositionsSkillResultChanged.Remove(value);
            }
        }

        /// <summary>
        /// Snapshot buffer for invoking mouse position handlers; filled and emptied within each
        /// invocation.
        /// </summary>
        private readonly List<EventHandler> mCallbacksToCall = new List<EventHandler>();
        private readonly List<EventHandler> mOnMousePositionsSkillResultChanged = new List<EventHandler>();
        private ActivityEvaluationResult mLastMousePositionEvaluatorResult;

        private void InvokeActiveSkillChanged(EventArgs eventArgs)
        {
            if (this.OnActiveSkillChanged != null)
            {
                this.OnActiveSkillChanged(this, eventArgs);
            }
        }

        private void InvokeActiveSkillUpdated( EventArgs eventArgs)
        {
            if(this.OnActiveSkillUpdated != null)
            {
                this.OnActiveSkillUpdated(this, eventArgs);
            }
        }

        private void InvokeConfigurationChanged(ConfigurationChangedEventArgs eventArgs)
        {
            if (this.OnConfigurationChanged != null)
            {
                this.OnConfigurationChanged(this, eventArgs);
            }
        }

        private void InvokeMousePositionSkillResultChanged(EventArgs eventArgs)
        {
            // Iterating a copy lets handlers subscribe or unsubscribe during the call without
            // modifying the list being enumerated.
            mCallbacksToCall.AddRange(this.mOnMousePositionsSkillResultChanged);

            foreach (var delegateToCall in this.mCallbacksToCall)
            {
                delegateToCall(this, eventArgs);
            }

            this.mCallbacksToCall.Clear();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Records the pointer and re-evaluates the active skill there, raising the mouse position
        /// result event when the result changes.
        /// </summary>
        public void OnPointerPositionChange(PointerPosition pos)
        {
            this.PreviousPointerPosition = pos;
            this.UpdateLastMousePositionEvaluatorResult();
        }

        /// <summary>
        /// Returns the cached evaluation, which is null after Update until the next
        /// EvaluateTargetPosition call.
        /// </summary>
        public ActivityEvaluationResult GetEvaluationResultResult()
        {
            return this.mEvaluatorResult;
        }

        /// <summary>
        /// Lets the skill's configuration selection react after execution; does nothing without a
        /// source or skill.
        /// </summary>
        public void RunSkillConfigAfterSkillExecution()
        {
            if (this.mSource == null || this.Skill == null)
            {
                return;
            }

            this.Skill.SkillConfigurationSelection.AfterSkillExecution(this.mSource.Entity, this.Skill);
        }

        /// <summary>
        /// Unknown ids yield null, so interaction skill ids missing from the data are skipped by
        /// the caller.
        /// </summary>
        private SkillDefinition GetSkillDefinition(int skillId)
        {
            if (mStaticData.GameData.Skills.TryGet(skillId, out var skillDefinition))
            {
                return skillDefinition;
            }
            return null;
        }

        /// <summary>
        /// Derives the cell and entity from the last pointer position and re-evaluates the active
        /// skill there. When the pointer is off both grid and world map, it either reuses the last
        /// evaluated target, if the skill asks for that and the pointer is not over the GUI, or
        /// clears the result. It raises the mouse position event on a clear or whenever a different
        /// result instance is produced.
        /// </summary>
        private void UpdateLastMousePositionEvaluatorResult()
        {
            if(this.PreviousPointerPosition == null) {
                return;
            }

            IntVector2D cellCoordinates;
            Entity targetEntity;
            if((!this.PreviousPointerPosition.IsOnGrid) && (!this.PreviousPointerPosition.IsOnWorldMap))
            {
                bool rememberPreviousPosition = false;
                // Over a GUI element the previous position is never remembered, whatever the
                // skill's flag says.
                if(this.PreviousPointerPosition.OverGuiCheckResult == UserInterface.OverGuiCheckResult.NotOverGui)
                {
                    rememberPreviousPosition = Skill?.Activity.VisualizationFlags.RememberPreviousPositionIfOutOfGrid ?? false;
                }

                if(rememberPreviousPosition && LastMousePositionEvaluatorResult != null)
                {
                    // Re-evaluates at the position originally pointed at, rather than at any
                    // adjusted target position in the result.
                    cellCoordinates = LastMousePositionEvaluatorResult.OriginalTargetPosition;
                    targetEntity = LastMousePositionEvaluatorResult.Target;
                }
                else
                {
                    // Notifies listeners even when the result was already null.
                    LastMousePositionEvaluatorResult = null;
                    this.InvokeMousePositionSkillResultChanged(EventArgs.Empty);
                    return;
                }
            }
            else
            {
                targetEntity = this.PreviousPointerPosition.VisualEntity?.Entity;
                cellCoordinates = this.PreviousPointerPosition.CellCoordinate;

                // On the world map a graph node's entity stands in when no visual entity is under
                // the pointer.
                if(targetEntity == null && this.PreviousPointerPosition.IsOnWorldMap) {
                    targetEntity = this.PreviousPointerPosition.GraphNode?.Entity;
                }
            }

            ActivityEvaluationResult activityEvaluationResult = EvaluateTargetPosition(cellCoordinates, targetEntity);

            // Reference comparison: a cache hit in EvaluateTargetPosition returns the same
            // instance, so an unchanged target raises no event. The getter returns an active
            // target result if one is set, so the comparison is against that.
            if (LastMousePositionEvaluatorResult != null && LastMousePositionEvaluatorResult == activityEvaluationResult)
            {
                return;
            }

            LastMousePositionEvaluatorResult = activityEvaluationResult;

            this.InvokeMousePositionSkillResultChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Returns the cell's interaction skill ids, or a new empty list for positions off the
        /// grid.
        /// </summary>
        private List<int> GetInteractionSkills(IntVector2D targetPosition)
        {
            if (!mRuntimeGrid.IsPositionOnGrid(targetPosition))
            {
                return new List<int>(0);
            }

            return mRuntimeGrid[targetPosition].InteractionSkills;
        }

        /// <summary>
        /// Stores the index in the given selection for the active skill and source, then calls
        /// Update so the stored value is re-read. If the supplied evaluation failed and the
        /// selection dry-runs on cycle, it stores configuration 0 and updates again. The first
        /// stored index is then replaced by 0.
        /// </summary>
        private void SetSkillConfiguration(int skillConfiguration, ActivityEvaluationResult result, ISkillConfigurationSelection skillConfigurationSelection)
        {
            skillConfigurationSelection.Store(this.Skill, mSource.Entity, skillConfiguration);
            this.Update(this.mSource, this.Skill, this.ExecutingEntity, this.IsDefaultSkillSelected);

            if (result != null && !result.SkillWasSuccessful && skillConfigurationSelection.DryRunOnCycle())
            {
                skillConfigurationSelection.Store(this.Skill, mSource.Entity, 0);
                this.Update(this.mSource, this.Skill, this.ExecutingEntity, this.IsDefaultSkillSelected);
            }
        }
    }
}
