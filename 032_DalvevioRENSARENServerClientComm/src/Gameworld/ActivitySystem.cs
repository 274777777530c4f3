/*
 * Runs game activities against entities and reports each outcome as an ActivityEvaluationResult.
 * An activity id is resolved to an Activity, an executing entity is chosen (a slotted or selected
 * item that grants the skill, otherwise the source), and ActivityParameters are built through
 * ActivityParametersBuilder. The parameters then go to either Activity.Run or Activity.DryRun, and
 * the feedback is copied into the result. Real runs draw from the injected random generator, while
 * id-based dry runs use a fake generator built in the constructor. Most run paths then publish a
 * visualization event and notify the shared listener list, whereas the client-side and group paths
 * hand their visualization back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Guid;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Guid = System.Guid;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class ActivitySystem : IActivitySystem, IActivitySystemDryRunner
    {
        /// <summary>
        /// Activity table indexed by ulong; every lookup casts the int activity id to ulong before
        /// indexing.
        /// </summary>
        private readonly ActivityData mActivityData;
        /// <summary>
        /// Used only by DryRunActivity, so id-based dry runs never consume values from
        /// mRandomNumberGenerator.
        /// </summary>
        private readonly FakeRandomNumberGenerator mDryRunnerRandomNumberGenerator;
        private readonly EntitySystem mEntitySystem;
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Generator for real runs; it is also passed into the parameters of trigger activities and
        /// activity groups.
        /// </summary>
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        /// <summary>
        /// Listeners are notified in the order they were added. List.Add accepts duplicates, so a
        /// listener added twice is notified twice per run.
        /// </summary>
        private readonly List<IActivityListener> mActivityListeners = new List<IActivityListener>();

        public ActivitySystem(
            ActivityData activityData,
            EntitySystem entitySystem,
            IGameworldInstance gameworldInstance,
            IRandomNumberGenerator randomNumberGenerator)
        {
            mActivityData = activityData;
            mEntitySystem = entitySystem;
            mGameworldInstance = gameworldInstance;
            mRandomNumberGenerator = randomNumberGenerator;

            // Built with 1.0 and SelectedWeightedItemIndex 0 and kept for the lifetime of this
            // system, so every id-based dry run sees the same configured generator.
            mDryRunnerRandomNumberGenerator = new FakeRandomNumberGenerator(1.0) { SelectedWeightedItemIndex = 0 };
        }

        /// <summary>
        /// Returns null when the id is rejected (id 0), unlike the int overload of TryRunActivity,
        /// which returns a failed result. Callers must therefore check for null before reading the
        /// result.
        /// </summary>
        public ActivityEvaluationResult RunActivity(
            int activityId,
            ITriggerActivityContext activityTriggerContext,
            Entity sourceEntity,
            IntVector2D targetPosition,
            Entity target = null,
            Entity executingEntity = null,
            int targetAreaId = 0)
        {
            Activity activity;
            if (!TryGetActivityFromID(activityId, out activity))
            {
                return null;
            }

            // The Activity overload logs the failing conditions and only publishes or notifies
            // listeners when the run succeeded.
            return RunActivity(
                activity,
                activityTriggerContext,
                sourceEntity,
                targetPosition,
                target,
                executingEntity,
                targetAreaId);
        }

        /// <summary>
        /// Executes the trigger activity with the real Run path but neither publishes to
        /// VisualizationPublisher nor notifies listeners. The visualization is returned for the
        /// caller to play, even when the run failed; null is returned only for id 0.
        /// </summary>
        public IVisualizationItem RunTriggerActivityClientSide(
            int activityId,
            ITriggerActivityContext activityTriggerContext,
            Entity source,
            Entity executingEntity,
            Entity[] targets)
        {
            if (!IsValidActivityId(activityId)) return null;

            // Targets are added to the parameters after they are built, and the target position is
            // the source's grid position (see RunTriggerActivityInternal).
            ActivityEvaluationResult result = RunTriggerActivityInternal(Run,
                                                                         activityId,
                                                                         activityTriggerContext,
                                                                         source,
                                                                         targets);

            // A failure is only logged. The visualization of the failed run is still returned
            // below.
            if (!result.SkillWasSuccessful)
            {
                Logger.Default.Error(
                    "RunTriggerActivity[]: TriggerActivity '{0}' could not be executed successfully",
                    GameLogicIDs.GetPropertyName(activityId));
            }

            return result.Visualization;
        }

        /// <summary>
        /// Unlike TryRunActivity, this path publishes the visualization event and notifies
        /// listeners whether or not the run succeeded; the failure is only logged.
        /// </summary>
        public void RunTriggerActivity(
            int activityId,
            ITriggerActivityContext activityTriggerContext,
            Entity source,
            params Entity[] targets)
        {
            if (!IsValidActivityId(activityId))
            {
                // The id is concatenated straight after the text without a separator, so id 0 logs
                // as "Invalid Trigger Activity id0". IsValidActivityId has already logged a debug
                // warning by this point.
                Logger.Default.Error("Invalid Trigger Activity id" + activityId);
                return;
            }

            ActivityEvaluationResult result = RunTriggerActivityInternal(Run,
                                                                         activityId,
                                                                         activityTriggerContext,
                                                                         source,
                                                                         targets);

            if (!result.SkillWasSuccessful)
            {
                Logger.Default.Error(
                    "RunTriggerActivity[]: TriggerActivity '{0}' could not be executed successfully",
                    GameLogicIDs.GetPropertyName(activityId));
            }

            NotifyListenersAndPublishVisualization(result);
        }

        /// <summary>
        /// A null sequence is ignored. Each ActivityRef gets its own TriggerActivityContext built
        /// from its number and string entries, and each activity publishes and notifies
        /// independently through RunTriggerActivity.
        /// </summary>
        public void RunTriggerActivities(IEnumerable<ActivityRef> activities, Entity source, params Entity[] targets)
        {
            if (activities == null)
            {
                return;
            }

            foreach (ActivityRef activityRef in activities)
            {
                RunTriggerActivity(activityRef.ActivityId,
                                   new TriggerActivityContext(activityRef.NumberContextEntries,
                                                              activityRef.StringContextEntries),
                                   source,
                                   targets);
            }
        }

        /// <summary>
        /// Builds a visualization tree instead of publishing: a sequential parent queue holds one
        /// queue per group (parallel or sequential per definition), and each group queue holds one
        /// queue per activity. Each per-activity queue contains the activity's visualization
        /// followed by anything the listeners produced. Returns null for an empty array.
        /// </summary>
        public IVisualizationItem RunTriggerActivityGroups(
            TriggerActivityGroupDefinition[] activityGroupDefinitions,
            Entity source,
            Entity executingEntity,
            int targetAreaId = 0)
        {
            if (!activityGroupDefinitions.Any())
            {
                return null;
            }

            VisualizationQueue parent = new VisualizationQueue();

            foreach (TriggerActivityGroupDefinition definition in activityGroupDefinitions)
            {
                // One Guid per group is shared by every activity in that group through
                // WithIdForGroup, so results from the same group carry the same group id.
                Guid groupId = AGuidProvider.Current.NewGuid();

                IVisualizationQueue groupQueue;

                if (definition.ParallelProcessing)
                {
                    groupQueue = new ParallelVisualizationQueue();
                }
                else
                {
                    groupQueue = new VisualizationQueue();
                }

                foreach (ActivityRef activityRef in definition.TriggerActivities)
                {
                    IVisualizationQueue visualizationQueue = new VisualizationQueue();

                    TriggerActivityContext activityTriggerContext = new TriggerActivityContext(
                        activityRef.NumberContextEntries,
                        activityRef.StringContextEntries);
                    // Group activities get no explicit target and a default target position. The
                    // executing entity is passed through as given and is not resolved from the
                    // source here.
                    ActivityParameters activityParameters =
                        CreateActivityParametersForGroup(groupId,
                                                         mRandomNumberGenerator,
                                                         activityRef.ActivityId,
                                                         source,
                                                         executingEntity,
                                                         default(IntVector2D),
                                                         activityTriggerContext,
                                                         ActivityUsage.Run,
                                                         targetAreaId);

                    // A failed run is logged, but its visualization is still queued and listeners
                    // are still notified below, so failures stay in the returned tree.
                    ActivityEvaluationResult result = Run(activityParameters);

                    if (!result.SkillWasSuccessful)
                    {
                        Logger.Default.Error(
                            "RunTriggerActivityGroups: TriggerActivity '{0}' could not be executed successfully",
                            GameLogicIDs.GetPropertyName(activityRef.ActivityId));
                    }

                    // The activity's own visualization is enqueued first, so in the per-activity
                    // queue it precedes whatever the listeners emit.
                    visualizationQueue.Enqueue(result.Visualization);

                    // Listeners are notified inside the collector's using scope, and its queue is
                    // fetched before disposal. This lets their visualization be appended to this
                    // activity's queue right after the activity's own.
                    using (VisualizationItemCollector itemCollector = new VisualizationItemCollector(mGameworldInstance))
                    {
                        foreach (IActivityListener activityListener in mActivityListeners)
                        {
                            // Only the source and the targets from the result's target workspaces
                            // are passed, matching what NotifyListenersAndPublishVisualization
                            // hands to listeners.
                            activityListener.SkillWasExecuted(source, result.TargetWorkspaces.GetTargets());
                        }

                        IVisualizationQueue listenerQueue = itemCollector.FetchVisualizationQueue();

                        // An empty or null listener queue is skipped, so activities whose
                        // listeners produce nothing add no empty child queue.
                        if (listenerQueue != null && listenerQueue.Count > 0)
                        {
                            visualizationQueue.Enqueue(listenerQueue);
                        }
                    }

                    // With ParallelProcessing the per-activity queues become siblings in a
                    // ParallelVisualizationQueue; otherwise they stay in order in a
                    // VisualizationQueue. Groups themselves are always appended in order to the
                    // parent.
                    groupQueue.Enqueue(visualizationQueue);
                }

                parent.Enqueue(groupQueue);
            }

            return parent;
        }

        /// <summary>
        /// Thin wrapper over TryRunActivity that adds logging of the failed conditions. Publishing
        /// and listener notification still happen only on success, inside TryRunActivity.
        /// </summary>
        public ActivityEvaluationResult RunActivity(Activity activity, ITriggerActivityContext activityTriggerContext,
                                                    Entity sourceEntity, IntVector2D targetPosition, Entity target,
                                                    Entity executingEntity = null, int targetAreaId = 0)
        {
            ActivityEvaluationResult result = TryRunActivity(activity, activityTriggerContext, sourceEntity,
                                                             targetPosition, target, executingEntity, targetAreaId);
            if (!result.SkillWasSuccessful)
            {
                LogFailure(result);
            }
            return result;
        }

        /// <summary>
        /// Resolves the executing entity when none is given, builds parameters with the real
        /// generator, and executes through Run. Only a successful result is published and passed to
        /// listeners; a failed one is returned silently.
        /// </summary>
        public ActivityEvaluationResult TryRunActivity(
            Activity activity,
            ITriggerActivityContext activityTriggerContext,
            Entity sourceEntity,
            IntVector2D targetPosition,
            Entity target,
            Entity executingEntity = null,
            int targetAreaId = 0)
        {
            ActivityEvaluationResult result = CreateResult(mRandomNumberGenerator,
                                                           activity,
                                                           sourceEntity,
                                                           targetPosition,
                                                           activityTriggerContext,
                                                           Run,
                                                           ActivityUsage.Run,
                                                           target,
                                                           executingEntity,
                                                           targetAreaId);

            if (result.SkillWasSuccessful)
            {
                NotifyListenersAndPublishVisualization(result);
            }

            return result;
        }

        /// <summary>
        /// Id-based entry point that turns a rejected id (0) into a failed result rather than null,
        /// so callers can always read SkillWasSuccessful.
        /// </summary>
        public ActivityEvaluationResult TryRunActivity(int activityId, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition, Entity target = null, Entity executingEntity = null, int targetAreaId = 0)
        {
            Activity activity;
            if (!TryGetActivityFromID(activityId, out activity))
            {
                return new ActivityEvaluationResult
                           {
                               SkillWasSuccessful = false
                           };
            }

            return TryRunActivity(activity, activityContext, sourceEntity, targetPosition, target, executingEntity, targetAreaId);
        }

        /// <summary>
        /// The parameters are used exactly as built by the caller. The activity argument is only
        /// checked for null, and Run executes parameters.Activity, not this argument.
        /// </summary>
        public ActivityEvaluationResult TryRunActivityWithParameters(ActivityParameters parameters, Activity activity)
        {
            ActivityEvaluationResult result = new ActivityEvaluationResult
                                                  {
                                                      SkillWasSuccessful = false
                                                  };
            if (activity == null)
            {
                return result;
            }

            // The failed result created above is replaced by the run's own result once the
            // activity is non-null.
            result = Run(parameters);
            if (result.SkillWasSuccessful)
            {
                NotifyListenersAndPublishVisualization(result);
            }

            return result;
        }
        /// <summary>
        /// Runs DryRun on caller-built parameters, so whichever generator those parameters carry is
        /// used. Nothing is published and no listener is notified.
        /// </summary>
        public ActivityEvaluationResult DryRunActivityWithParameters(ActivityParameters parameters, Activity activity)
        {
            ActivityEvaluationResult result = new ActivityEvaluationResult
                                                  {
                                                      SkillWasSuccessful = false
                                                  };
            if (activity == null)
            {
                return result;
            }

            result = DryRun(parameters);

            return result;
        }

        /// <summary>
        /// The condition must be non-null because IsFulfilledBy is called on it directly. When it
        /// is not fulfilled, the result stays the bare failed result, with no failed conditions or
        /// visualization.
        /// </summary>
        public ActivityEvaluationResult TryRunActivityWithParametersAndCondition(
            ActivityParameters parameters,
            ICondition<ActivityParameters> condition,
            Activity activity)
        {
            ActivityEvaluationResult result = new ActivityEvaluationResult
                                                  {
                                                      SkillWasSuccessful = false
                                                  };
            if (activity == null)
            {
                return result;
            }

            if (condition.IsFulfilledBy(parameters))
            {
                result = Run(parameters);
                if (result.SkillWasSuccessful)
                {
                    NotifyListenersAndPublishVisualization(result);
                }
            }

            return result;
        }

        public void AddActivityListener(IActivityListener activityListener)
        {
            mActivityListeners.Add(activityListener);
        }

        /// <summary>
        /// Passes a null executing entity so it is resolved from the activity and source. The real
        /// generator and target area id 0 are used.
        /// </summary>
        public ActivityParameters CreateParametersWithExecutingEntity(
            Activity activity,
            Entity sourceEntity,
            IntVector2D targetPosition,
            ITriggerActivityContext activityTriggerContext,
            ActivityUsage usage,
            Entity target)
        {
            return CreateParametersWithExecutingEntity(mRandomNumberGenerator,
                                                       activity,
                                                       sourceEntity,
                                                       targetPosition,
                                                       activityTriggerContext,
                                                       usage,
                                                       target,
                                                       null,
                                                       0);
        }

        /// <summary>
        /// Rejected ids yield a failed result. Otherwise the activity runs through DryRun with the
        /// fixed fake generator and ActivityUsage.DryRun, and nothing is published or sent to
        /// listeners.
        /// </summary>
        public ActivityEvaluationResult DryRunActivity(
            int activityId,
            ITriggerActivityContext activityContext,
            Entity sourceEntity,
            IntVector2D targetPosition,
            Entity targetEntity,
            Entity executingEntity = null,
            int targetAreaId=0)
        {
            Activity activity;
            if (!TryGetActivityFromID(activityId, out activity))
            {
                return new ActivityEvaluationResult
                       {
                           SkillWasSuccessful = false
                       };
            }

            return CreateResult(mDryRunnerRandomNumberGenerator,
                                activity,
                                sourceEntity,
                                targetPosition,
                                activityContext,
                                DryRun,
                                ActivityUsage.DryRun,
                                targetEntity,
                                executingEntity,
                                targetAreaId);
        }

        /// <summary>
        /// Builds a reduced parameter set with no target, generator, visualization factory or
        /// calculation builder, tagged with ActivityUsage.BaseCostsAndConditions. The activity id
        /// is indexed directly without IsValidActivityId, so id 0 is not filtered here.
        /// </summary>
        public BaseCostsAndConditionsEvaluationResult EvaluateBaseCostsAndConditions(
            IActivityCost<ActivityParameters> costs,
            ICondition<ActivityParameters> conditions,
            Entity entity, int activityId, int skillConfiguration,
            ActionCost preCosts,
            Entity executingEntity,
            int targetAreaId = 0)
        {
            Activity activity = mActivityData[(ulong)activityId];
            if (executingEntity == null)
            {
                // Only resolved when the caller passes none, so an explicit executing entity
                // always takes precedence over item lookup.
                executingEntity = ExecutingEntity(activity, entity);
            }

            // The trigger context is not passed in; it comes from static data keyed by the
            // activity id and skill configuration.
            ITriggerActivityContext activityContext = mGameworldInstance.StaticData.GetSkillConfigurationActivityContext(activityId, skillConfiguration);
            ActivityParameters parameters = new ActivityParametersBuilder()
                .WithSource(entity)
                .WithExecutingEntity(executingEntity)
                .WithEntitySystem(mEntitySystem)
                .WithGameworldInstance(mGameworldInstance)
                .WithActivity(activity)
                .WithUsage(ActivityUsage.BaseCostsAndConditions)
                .WithPreviousActivityCosts(preCosts)
                .WithTriggerActivityContext(activityContext)
                .WithTargetAreaId(targetAreaId)
                .Build();
            return BaseCostsAndConditionsEvaluationResult.CreateFrom(costs, conditions, parameters);
        }

        /// <summary>
        /// Only id 0 is rejected. Every other id goes straight to the activity table.
        /// </summary>
        internal bool TryGetActivityFromID(int activityId, out Activity activity)
        {
            if (!IsValidActivityId(activityId))
            {
                activity = null;
                return false;
            }

            activity = mActivityData[(ulong)activityId];
            return true;
        }

        /// <summary>
        /// Shared by the client-side and server trigger paths; runFunc chooses the execution, and
        /// both callers pass Run. The executing entity is always resolved from the source, the
        /// target position is the source's grid position (IntVector2D.Zero without a position
        /// component), and each entry of targets is added after building.
        /// </summary>
        private ActivityEvaluationResult RunTriggerActivityInternal(
            Func<ActivityParameters, ActivityEvaluationResult> runFunc,
            int activityId,
            ITriggerActivityContext activityTriggerContext,
            Entity source,
            Entity[] targets)
        {
            Activity activity = mActivityData[(ulong)activityId];
            Entity executingEntity = ExecutingEntity(activity, source);

            IPositionComponent positionComponent;

            IntVector2D sourcePosition = mEntitySystem.TryGetComponent(source, out positionComponent)
                                             ? positionComponent.GridPosition
                                             : IntVector2D.Zero;

            ActivityParameters activityParameters = CreateActivityParameters(
                mRandomNumberGenerator,
                activity,
                source,
                executingEntity,
                sourcePosition,
                activityTriggerContext,
                ActivityUsage.Run,
                null);
            // An empty targets array leaves the parameters with no targets, because the builder
            // was given a null target.
            targets.Apply(t => activityParameters.AddTarget(t));
            ActivityEvaluationResult result = runFunc(activityParameters);
            return result;
        }

        /// <summary>
        /// Lists failing conditions one per tab-indented line. A ConditionAnd is unpacked one level
        /// into its inner conditions' type names; any other condition uses ToString. For example,
        /// failed conditions [And(A, B), C] produce the lines "\tA", "\tB", "\t" followed by
        /// C.ToString().
        /// </summary>
        private static void LogFailure(ActivityEvaluationResult result)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (ICondition<ActivityParameters> condition in result.FailedConditions)
            {
                ConditionAnd<ActivityParameters> conditionAnd = condition as ConditionAnd<ActivityParameters>;
                if (conditionAnd != null)
                {
                    foreach (ICondition<ActivityParameters> inner in conditionAnd)
                    {
                        stringBuilder.AppendLine($"\t{inner.GetType().Name}");
                    }
                }
                else
                {
                    stringBuilder.AppendLine($"\t{condition.ToString()}");
                }
            }
            Logger.Default.Error(
                "RunActivity: Activity '{0}' could not be executed successfully, because of the following failing conditions: {1}",
                GameLogicIDs.GetPropertyName(result.ActivityId), stringBuilder);
        }

        /// <summary>
        /// Zero is the only rejected id. Negative ids pass, and the (ulong) casts at lookup turn -1
        /// into 18446744073709551615.
        /// </summary>
        internal static bool IsValidActivityId(int activityId)
        {
            if (activityId == 0)
            {
                Logger.Debug.Warning("Tried to run Activity with Id 0!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The visualization event is published before any listener is called, so listeners run
        /// after the publish call returns.
        /// </summary>
        private void NotifyListenersAndPublishVisualization(ActivityEvaluationResult result)
        {
            mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(result));
            foreach (IActivityListener activityListener in mActivityListeners)
            {
                activityListener.SkillWasExecuted(result.Source, result.TargetWorkspaces.GetTargets());
            }
        }

        /// <summary>
        /// Decides which entity executes the activity. It starts with the source, then scans every
        /// slot item that lists the activity among its inventory or context skills, where the last
        /// match wins. A selected item then overrides that choice if the activity carries the
        /// SkipSelectedItemSkillComponentCheck tag or the item's SelectedItemSkillComponent lists
        /// the skill. Returns null when the source or activity is null.
        /// </summary>
        internal static Entity ExecutingEntity(Activity activity, Entity sourceEntity)
        {
            Entity executingEntity = sourceEntity;
            if (sourceEntity == null || activity == null)
            {
                return null;
            }

            SlotsComponent slotsComponent;
            if (sourceEntity.TryGetComponent(out slotsComponent))
            {
                foreach (var keyPair in slotsComponent.Slots)
                {
                    foreach (Entity item in keyPair.Value.Items)
                    {
                        InventorySkillComponent inventorySkillComponent =
                            item.GetComponent<InventorySkillComponent>();
                        // The non-short-circuit | evaluates both operands. The right operand
                        // guards against a missing InventorySkillComponent, so both can run safely
                        // for every item.
                        if
                            (
                            item.GetComponents<InventoryItemContextSkillComponent>().SelectMany(
                                p => p.Skills).Any(p => p.Id == activity.Id) |
                            (inventorySkillComponent != null &&
                             inventorySkillComponent.Skills.Contains(activity.Id)))
                        {
                            // Does not break out of either loop, so with several matching items
                            // the one found last in slot and item order is chosen.
                            executingEntity = item;
                        }
                    }
                }
            }

            // Checked after the slots so that a qualifying selected item takes precedence over any
            // slot item.
            CurrentSelectedItemComponent currentSelectedItemComponent;
            if (sourceEntity.TryGetComponent(out currentSelectedItemComponent))
            {
                if (currentSelectedItemComponent.Entity != null)
                {
                    // This tag bypasses the skill membership check entirely; a selected item of
                    // any kind becomes the executing entity.
                    if (activity.ContainsAgentActionTag("SkipSelectedItemSkillComponentCheck"))
                    {
                        executingEntity = currentSelectedItemComponent.Entity;
                    }
                    else
                    {
                        SelectedItemSkillComponent selectedItemSkillComponent;
                        if (currentSelectedItemComponent.Entity.TryGetComponent(out selectedItemSkillComponent))
                        {
                            // A selected item whose SelectedItemSkillComponent has null Skills, or
                            // lacks this skill, leaves the earlier choice in place.
                            if (selectedItemSkillComponent.Skills != null &&
                                selectedItemSkillComponent.Skills.Contains(activity.Id))
                            {
                                executingEntity = currentSelectedItemComponent.Entity;
                            }
                        }
                    }
                }
            }
            return executingEntity;
        }

        private ActivityParameters CreateParametersWithExecutingEntity(
            IRandomNumberGenerator randomNumberGenerator,
            Activity activity,
            Entity sourceEntity,
            IntVector2D targetPosition,
            ITriggerActivityContext activityTriggerContext,
            ActivityUsage usage,
            Entity target,
            Entity executingEntity,
            int targetAreaId)
        {
            // An explicit executing entity is kept; only null triggers item-based resolution.
            if (executingEntity == null)
            {
                executingEntity = ExecutingEntity(activity, sourceEntity);
            }
            return CreateActivityParameters(randomNumberGenerator,
                                            activity,
                                            sourceEntity,
                                            executingEntity,
                                            targetPosition,
                                            activityTriggerContext,
                                            usage,
                                            target,
                                            targetAreaId);
        }

        /// <summary>
        /// The generator and execute delegate are paired by the callers: the real generator with
        /// Run for TryRunActivity, and the fake generator with DryRun for DryRunActivity. The usage
        /// value travels into the parameters alongside them.
        /// </summary>
        private ActivityEvaluationResult CreateResult(
            IRandomNumberGenerator randomNumberGenerator,
            Activity activity,
            Entity sourceEntity,
            IntVector2D targetPosition,
            ITriggerActivityContext activityTriggerContext,
            Func<ActivityParameters, ActivityEvaluationResult> execute,
            ActivityUsage usage,
            Entity target,
            Entity executingEntity,
            int targetAreaId)
        {
            ActivityParameters parameters = CreateParametersWithExecutingEntity(randomNumberGenerator,
                                                                                activity,
                                                                                sourceEntity,
                                                                                targetPosition,
                                                                                activityTriggerContext,
                                                                                usage,
                                                                                target,
                                                                                executingEntity,
                                                                                targetAreaId);
            return execute(parameters);
        }

        /// <summary>
        /// Builds immediately from the common builder; only the group variant adds anything after
        /// the shared settings.
        /// </summary>
        private ActivityParameters CreateActivityParameters(
            IRandomNumberGenerator randomNumberGenerator,
            Activity activity,
            Entity sourceEntity,
            Entity executingEntity,
            IntVector2D targetPosition,
            ITriggerActivityContext activityTriggerContext,
            ActivityUsage usage,
            Entity target,
            int targetAreaId = 0)
        {
            return CreateCommonActivityParameters(randomNumberGenerator, activity, sourceEntity, executingEntity,
                                                  target, targetPosition, activityTriggerContext, usage, targetAreaId).Build();
        }

        /// <summary>
        /// Looks the activity up by id without IsValidActivityId. It sets no target, then stamps
        /// the group Guid on the builder before building.
        /// </summary>
        private ActivityParameters CreateActivityParametersForGroup(
            Guid groupId,
            IRandomNumberGenerator randomNumberGenerator,
            int activityId,
            Entity sourceEntity,
            Entity executingEntity,
            IntVector2D targetPosition,
            ITriggerActivityContext activityTriggerContext,
            ActivityUsage usage,
            int targetAreaId = 0)
        {
            Activity activity = mActivityData[(ulong)activityId];
            ActivityParametersBuilder activityParametersBuilder = CreateCommonActivityParameters(randomNumberGenerator,
                                                                                                 activity,
                                                                                                 sourceEntity,
                                                                                                 executingEntity,
                                                                                                 null,
                                                                                                 targetPosition,
                                                                                                 activityTriggerContext,
                                                                                                 usage,
                                                                                                 targetAreaId);
            
            activityParametersBuilder.WithIdForGroup(groupId);

            return activityParametersBuilder.Build();
        }

        /// <summary>
        /// Holds the settings shared by single and group runs. Every call creates a fresh
        /// CalculationResultQueueBuilder for the source entity, so calculation results are not
        /// shared between parameter sets.
        /// </summary>
        private ActivityParametersBuilder CreateCommonActivityParameters(IRandomNumberGenerator randomNumberGenerator,
                                                                         Activity activity, Entity sourceEntity,
                                                                         Entity executingEntity, Entity target,
                                                                         IntVector2D targetPosition,
                                                                         ITriggerActivityContext activityTriggerContext,
                                                                         ActivityUsage usage,
                                                                         int targetAreaId)
        {
            return new ActivityParametersBuilder()
                .WithSource(sourceEntity)
                .WithExecutingEntity(executingEntity)
                .WithTarget(target)
                .WithTargetPosition(targetPosition)
                .WithActivity(activity)
                .WithEntitySystem(mEntitySystem)
                .WithRandomNumberGenerator(randomNumberGenerator)
                .WithVisualizationItemFactory(mGameworldInstance.VisualizationItemFactory)
                .WithCalculationResultBuilder(new CalculationResultQueueBuilder(sourceEntity))
                .WithGameworldInstance(mGameworldInstance)
                .WithUsage(usage)
                .WithTriggerActivityContext(activityTriggerContext)
                .WithTargetAreaId(targetAreaId);
        }

        /// <summary>
        /// The finally block makes sure FinishedActivity pairs with StartActivity even when
        /// Activity.Run throws. Both calls are skipped when no logger instance exists.
        /// </summary>
        private ActivityEvaluationResult Run(ActivityParameters activityParameters)
        {
            VisualizationQueueLogger.Instance?.StartActivity(activityParameters.Activity);
            try
            {
                ActivityFeedback<ActivityParameters> activityFeedback = activityParameters.Activity.Run(activityParameters);
                return TransformActivityFeedback(activityParameters, activityFeedback);
            }
            finally
            {
                VisualizationQueueLogger.Instance?.FinishedActivity(activityParameters.Activity);
            }
        }

        /// <summary>
        /// Copies identity, entities, positions, workspaces, costs, hit modifiers and noise from
        /// the parameters into the result. Only the target area and the failed condition details
        /// are transformed: the first into a cell set, the second down to its highest-priority
        /// entries. The costs and locomotion values are read from the source workspace.
        /// </summary>
        private ActivityEvaluationResult TransformActivityFeedback(ActivityParameters activityParameters, ActivityFeedback<ActivityParameters> activityFeedback)
        {
            return new ActivityEvaluationResult
            {
                Id = activityParameters.Id,
                ActivityId = activityParameters.Activity.Id,
                ActivityName = activityParameters.Activity.SkillData.Name,
                SkillWasSuccessful = activityFeedback.WasRunSuccessfully,
                FailedConditions = activityFeedback.FailedConditions,
                Source = activityParameters.Source,
                ExecutingEntity = activityParameters.ExecutingEntity,
                TargetPosition = activityParameters.TargetPosition,
                OriginalTargetPosition = activityParameters.OriginalTargetPosition,
                TargetArea = GetTargetArea(activityParameters),
                SourceWorkspace = activityParameters.SourceWorkspace,
                TargetWorkspaces = activityParameters.TargetWorkspaces,
                Visualization = activityParameters.GetVisualResult(),
                Target = activityParameters.EntityForTargetSelection,
                ActivityCost = activityParameters.SourceWorkspace.ActivityCost,
                PreviousActivityCosts = activityParameters.SourceWorkspace.PreviousActivityCosts,
                LocomotionParameters = activityParameters.SourceWorkspace.UsedLocomotionParameters,
                ChanceToHitBoni = activityParameters.ChanceToHitBoni,
                ChanceToHitMali = activityParameters.ChanceToHitMali,
                FailedConditionDetails = TransformFailedConditionDetails(activityParameters.FailedConditionDetails),
                TargetAreaId=activityParameters.TargetAreaId,
                NoiseInformation = activityParameters.NoiseInformation
            };
        }

        /// <summary>
        /// Keeps only the details that share the highest priority, in their original order. For
        /// example, priorities [2, 5, 5, 3] clear the list at 2, clear it again at the first 5,
        /// append the second 5 and skip 3, leaving the two priority-5 details. An empty input gives
        /// an empty list.
        /// </summary>
        private List<ActivityEvaluationResult.FailedConditionDetail> TransformFailedConditionDetails(List<FailedConditionDetail> failedConditionDetails)
        {
            List<ActivityEvaluationResult.FailedConditionDetail> result = new List<ActivityEvaluationResult.FailedConditionDetail>();

            // Starting at int.MinValue means a first detail with priority int.MinValue falls into
            // the equality branch and is still kept.
            int priority = int.MinValue;
            foreach (FailedConditionDetail failedConditionDetail in failedConditionDetails)
            {
                if (failedConditionDetail.Priority > priority)
                {
                    priority = failedConditionDetail.Priority;
                    result.Clear();
                    result.Add(new ActivityEvaluationResult.FailedConditionDetail(failedConditionDetail.Detail, failedConditionDetail.BarkIdentifier));
                }
                else if (failedConditionDetail.Priority == priority)
                {
                    result.Add(new ActivityEvaluationResult.FailedConditionDetail(failedConditionDetail.Detail, failedConditionDetail.BarkIdentifier));
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike Run, DryRun is not bracketed by VisualizationQueueLogger calls, so dry runs are
        /// not recorded there.
        /// </summary>
        private ActivityEvaluationResult DryRun(ActivityParameters activityParameters)
        {
            ActivityFeedback<ActivityParameters> activityFeedback = activityParameters.Activity.DryRun(activityParameters);
            return TransformActivityFeedback(activityParameters, activityFeedback);
        }

        /// <summary>
        /// Returns CellPositionSet.Empty when the parameters have no target area, so results never
        /// carry a null area. Otherwise it copies the area and sets Radius from TargetAreaDiameter
        /// and ConeAngle from TargetConeAngle.
        /// </summary>
        private static ICellPositionSet GetTargetArea(ActivityParameters activityParameters)
        {
            if (activityParameters.TargetArea == null)
            {
                return CellPositionSet.Empty;
            }

            ICellPositionSet cellPositionSet = new CellPositionSet(activityParameters.TargetArea)
            {
                Radius = activityParameters.TargetAreaDiameter,
                ConeAngle = activityParameters.TargetConeAngle
            };

            return cellPositionSet;
        }
    }
}
