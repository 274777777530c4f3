/*
 * Gathers what a visual activity needs while it plays: source, targets, positions, environment and
 * the recorded effect-feedback timeslices, and answers queries over them. Status-value queries sum
 * damage, heal and aether feedback for one agent across every timeslice, unless a preset
 * StatusValueChanges is assigned, which then wins. Condition checks and damage-context queries go
 * through an evaluator built lazily from Timeslices, Source and Targets, so those must be set
 * before the first such call. Tutorial and skill-window actions forward to delegates supplied by
 * the owner and log an error when these are unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.UnityCommons.Effects.Conditions;
using RENSAREN.UnityCommons.Interfaces.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.UnityCommons.Effects
{
    public class VisualActivityParameters
    {
        private readonly ITimelineScene mTimelineScene;
        /// <summary>
        /// When true and SourceCore is set, GetCoreForTimelineEntity returns SourceCore for any
        /// entity instead of asking the scene.
        /// </summary>
        public bool InTestScene = false;

        public VisualActivityParameters(ITimelineScene timelineScene)
        {
            mTimelineScene = timelineScene;
            Targets = new List<ITimelineEntity>();
            EnemyTargets = new List<ITimelineEntity>();
            Environment = new Composite();

            AoETargetWorldPositions = new List<Vector2D>();

            FilteredTargets = new Dictionary<IFilterGroup, ICollection<Int32>>();
        }

        /// <summary>
        /// Conditional: unless the VERBOSE symbol is defined, calls to this method are removed at
        /// build time, including evaluation of their arguments.
        /// </summary>
        [System.Diagnostics.Conditional("VERBOSE")]
        private void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(String.Format("VisualActivityParameters.cs:{0}", message));
        }

        /// <summary>
        /// Each timeslice value is enumerated as pairs keyed by agent id, and each pair's value
        /// holds that agent's feedback events.
        /// </summary>
        internal TimeKeysToTimeSlices Timeslices { private get; set; }
        internal Action<String> TriggerTutorialFunction { private get; set; }
        internal Action OpenSkillActivationWindowFunction { private get; set; }
        internal Action CloseSkillActivationWindowFunction { private get; set; }
        private VisualActivityConditionEvaluator mConditionEvaluator;
        private VisualActivityConditionEvaluator ConditionEvaluator
        {
            // Built once on first use; it takes the Timeslices, Source and Targets present at that
            // moment, and later reassignments of them do not reach it.
            get { return mConditionEvaluator ?? (mConditionEvaluator = new VisualActivityConditionEvaluator(Timeslices, Source, Targets)); }
        }

        public IComposite Environment { get; private set; }

        public ITimelineEntity Source { get; internal set; }
        public ITimelineEntity SourceCore{ get; set; }
        public ITimelineEntity TargetCore { get; set; }
        public ICollection<ITimelineEntity> Targets { get; internal set; }
        public ICollection<ITimelineEntity> EnemyTargets { get; internal set; }
        public IntVector2D TargetedGridPosition { get; internal set; }
        public IVisualActivityParameterSource VisualActivityParameterSource { get; internal set; }
        public Vector2D TargetWorldPosition { get; internal set; }
        public IntVector2D SourceGridPosition { get; internal set; }
        public ITimelineEntity MainTarget { get; internal set; }
        public IEnumerable<Vector2D> AoETargetWorldPositions { get; internal set; }
        public Vector2D SourceWorldPosition { get; internal set; }
        public Dictionary<IFilterGroup, ICollection<int>> FilteredTargets { get; internal set; }
        public ITriggerableElement TutoríalSystem
        {
            get;
            set;
        }

        public StatusValueChanges StatusValueChanges { get; set; }

        public Action PrematureFinishCallback { get; set; }

        /// <summary>
        /// Runs the callback at most once, then clears it, so repeated calls do nothing until a new
        /// callback is assigned.
        /// </summary>
        public void InvokePrematureFinishCallback()
        {
            if (PrematureFinishCallback != null)
            {
                PrematureFinishCallback();
            }
            PrematureFinishCallback = null;
        }
        /// <summary>
        /// Shared empty result, so the early returns below avoid allocating a new array.
        /// </summary>
        private static readonly int[] sEmptyQueryResult = new int[0];
        
        /// <summary>
        /// Example: with a source present, null, "" or "AllEntities" returns every involved agent,
        /// an unverified non-empty hint returns nothing, and a verified hint returns agents whose
        /// feedback carries exactly that hint.
        /// </summary>
        public IEnumerable<int> QueryForAgentIdsWithHint(string hint)
        {
            if (VisualActivityParameterSource == null)
            {
                return sEmptyQueryResult;
            }

            // Empty hints skip the Verify rejection here, because they stand for all agents below.
            if (!VisualizationHints.Verify(hint) && !String.IsNullOrEmpty(hint))
            {
                return sEmptyQueryResult;
            }

            if ((hint == "AllEntities")||(String.IsNullOrEmpty(hint)))
            {
                return VisualActivityParameterSource.GetAllInvolvedAgentIDs();
            }

            return VisualActivityParameterSource.GetAllAgentIDs((AnEffectFeedback feedback) => feedback.VisualizationHint == hint);
        }

        /// <summary>
        /// A preset StatusValueChanges is returned for any agentId, with no filtering. Otherwise,
        /// e.g. agent 7 with 30 damage in one slice, 20 damage in another and a 5 heal gives (50,
        /// 5, 0, 0).
        /// </summary>
        public StatusValueChanges GetStatusValueChangesForAgent(int agentId, params string[] visualizationHintFilters)
        {
            if (StatusValueChanges != null) return StatusValueChanges;
            
            // Without timeslices there is nothing to sum, so all-zero totals are returned after
            // logging.
            if (Timeslices == null)
            {
                Logger.Error("VisualActivityParameters-GetStatusValueChangesForAgent: Timeslices not set, can't get damage for agent! This will result in visualization errors");
                return new StatusValueChanges(0,0,0,0);
            }
            Int32 damage = 0;
            Int32 heal = 0;
            Int32 aetherGain = 0;
            Int32 aetherLoss = 0;
            foreach (var timesliceId in Timeslices)
            {
                var timeslice = timesliceId.Value;
                foreach (var timeStepId in timeslice.Where(s => s.Key == agentId))
                {
                    var timeStep = timeStepId.Value;
                    // The hints are an exclusion list: events whose VisualizationHint is in it are
                    // skipped, and no filters keeps every event.
                    foreach (var anEvent in timeStep.Where(e => !visualizationHintFilters.ContainsAotCompatible(e.VisualizationHint)))
                    {
                        // Each event is tested against all four feedback types separately, so it
                        // adds to every total whose type it matches.
                        var damageEvent = anEvent as DamageEffectFeedback;
                        if (damageEvent != null)
                        {
                            damage += damageEvent.DamageDone;
                        }

                        var healEvent = anEvent as HealEffectFeedback;
                        if (healEvent != null)
                        {
                            heal += healEvent.HealedAmount;
                        }

                        var aetherGainEvent = anEvent as ReceivedAetherEffectFeedback;
                        if (aetherGainEvent != null)
                        {
                            aetherGain += aetherGainEvent.AetherReceived;
                        }

                        var aetherLossEvent = anEvent as ConsumeAetherEffectFeedback;
                        if (aetherLossEvent != null)
                        {
                            aetherLoss += aetherLossEvent.ConsumedRage;
                        }
                    }
                }
            }
            return new StatusValueChanges(damage, heal, aetherGain, aetherLoss);
        }

        /// <summary>
        /// Damage and heal stay zero here. Losses always count, whatever their context. For gains,
        /// false counts only gains whose context equals aetherContext, and true counts only gains
        /// with any other context.
        /// </summary>
        public StatusValueChanges GetAetherChangesForAgent(int agentId, AetherContext aetherContext, bool ignoreSelectedAetherContext)
        {
            // Informs when both sources of data exist; the preset still takes precedence on the
            // next line.
            if (StatusValueChanges != null && Timeslices != null) Logger.Info("VisualActivityParameters-GetStatusValueChangesForAgent: StatusValueChanges have been set, when Timeslices were available. Will return StatusValueChanges. Check Storyboard!");
            if (StatusValueChanges != null) return StatusValueChanges;

            if (Timeslices == null)
            {
                Logger.Error("VisualActivityParameters-GetStatusValueChangesForAgent: Timeslices not set, can't get damage for agent! This will result in visualization errors");
                return new StatusValueChanges(0, 0, 0, 0);
            }
            Int32 aetherGain = 0;
            Int32 aetherLoss = 0;
            foreach (var timesliceId in Timeslices)
            {
                var timeslice = timesliceId.Value;
                foreach (var timeStepId in timeslice.Where(s => s.Key == agentId))
                {
                    var timeStep = timeStepId.Value;
                    foreach (var anEvent in timeStep)
                    {
                        var aetherGainEvent = anEvent as ReceivedAetherEffectFeedback;
                        if (aetherGainEvent != null && ((ignoreSelectedAetherContext && aetherGainEvent.Context != aetherContext) || (!ignoreSelectedAetherContext && aetherGainEvent.Context == aetherContext)))
                        {
                            aetherGain += aetherGainEvent.AetherReceived;
                        }
                        else
                        {
                            // Logs only in the matching mode, when a gain was dropped for having a
                            // different context; gains dropped in the ignoring mode are skipped
                            // silently.
                            if (aetherGainEvent != null && aetherGainEvent.Context != aetherContext)
                            {
                                Logger.Info("AetherGain present, but contexts don't match: aetherGain.Context: {0}, aetherContext: {1}", aetherGainEvent.Context, aetherContext);
                            }
                        }

                        var aetherLossEvent = anEvent as ConsumeAetherEffectFeedback;
                        if (aetherLossEvent != null)
                        {
                            aetherLoss += aetherLossEvent.ConsumedRage;
                        }
                    }
                }
            }
            return new StatusValueChanges(0, 0, aetherGain, aetherLoss);
        }

        /// <summary>
        /// Returns null, with a warning, when no scene was supplied; otherwise the scene resolves
        /// the core by the entity's ID.
        /// </summary>
        public ITimelineEntity GetCoreForTimelineEntity(ITimelineEntity timelineEntity)
        {
            if (mTimelineScene == null)
            {
                Logger.Warning("TimelineScene not set, returning null as core for timelineEntity '{0}'", timelineEntity.ID);
                return null;
            }

            if (SourceCore != null && InTestScene)
            {
                return SourceCore;
            }

            return mTimelineScene.GetCoreForAgentId(timelineEntity.ID);
        }

        public void TriggerTutorial(String trigger)
        {
            if (TriggerTutorialFunction != null)
                TriggerTutorialFunction(trigger);
            else
                Logger.Error("Couldn't trigger tutorial {0} because TutorialTriggerFunction was not set", trigger);
        }

        /// <summary>
        /// A condition that requires nothing counts as not fulfilled, rather than as trivially met.
        /// </summary>
        public bool ConditionFullfilled(AetherCondition aetherCondition)
        {
            if (aetherCondition.ReallyRequiresAnything())
                return ConditionEvaluator.Evaluate(aetherCondition);
            return false;
        }

        /// <summary>
        /// Same rule as the aether overload: the evaluator is consulted only when the condition
        /// requires something.
        /// </summary>
        public bool ConditionFullfilled(DamageCondition damageCondition)
        {
            if (damageCondition.ReallyRequiresAnything())
                return ConditionEvaluator.Evaluate(damageCondition);
            return false;
        }

        /// <summary>
        /// Asks the lazily built evaluator for the agents whose damage feedback matches the given
        /// context.
        /// </summary>
        public IEnumerable<ITimelineEntity> GetAgentsBy(DamageContext context)
        {
            return ConditionEvaluator.AgentsByCondition(new DamageContextCondition(context));
        }

        /// <summary>
        /// Sums DamageDone over this agent's feedback matching the context; Cast throws
        /// InvalidCastException if any matched item is not DamageEffectFeedback.
        /// </summary>
        public Int32 GetStatusValueChangesForAgent(int agentId, DamageContext context)
        {
            return ConditionEvaluator.FindAll(agentId, new DamageContextCondition(context)).Cast<DamageEffectFeedback>().SumAotCompatible(d => d.DamageDone);
        }


        /// <summary>
        /// Forwards to the owner-supplied delegate; when it is unset, only an error is logged.
        /// </summary>
        public void TriggerSkillActivationWindow()
        {
            if (OpenSkillActivationWindowFunction != null)
                OpenSkillActivationWindowFunction();
            else Logger.Error("OpenSkillActivationWindowFunction not set! No window will be triggered");
        }

        public void CloseSkillActivationWindow()
        {
            if (CloseSkillActivationWindowFunction != null)
                CloseSkillActivationWindowFunction();
            else Logger.Error("CloseSkillActivationWindowFunction not set! No window will be closed");
        }


        /// <summary>
        /// Resolves the ids through the timeline scene passed to the constructor.
        /// </summary>
        public IEnumerable<ITimelineEntity> GetAgentsById(IEnumerable<int> ids)
        {
            return mTimelineScene.GetAgentsForId(ids);
        }
    }

}
