/*
 * Runs a child Timeline outside the game with fake source and target entities, to preview
 * forced-movement effects. Awake finds the Timeline and registers the buttons that OnGUI draws.
 * Each start button goes through SetupTimeline. SetupTimeline rebuilds the
 * VisualActivityParameterBuilder from Source (id 12) and Target (id 21), adds a direct-damage
 * feedback for the target and sets the finish callback. It then runs a variant, which may add a
 * ForcedMovementConfiguration before starting. Update drives the timeline and both MecanimManagers
 * each frame, and FinishTimline resets the timeline and raises OnTimelineFinished.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Animation.BodyPart;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Logging;
using RENSAREN.UnityCommons.Utilities.LogicConnection;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Content.Effects
{
    [UsedImplicitly]
    public class TimelineRunnerForcedMovement : MonoBehaviour
    {
        /// <summary>
        /// SelfPull, Pull and the three push variants read both Source and Target positions and
        /// need both assigned; the default and squash-only variants don't.
        /// </summary>
        public GameObject Source;
        public GameObject Target;

	    /// <summary>
	    /// Passed into the DamageEffectFeedback built for the target in SetupTimeline.
	    /// </summary>
	    public DamageContext DamageContext;

        private Timeline mTimeline;
        /// <summary>
        /// Maps a button label to its action; OnGUI draws one button per entry.
        /// </summary>
        private readonly Dictionary<string, Action> mButtonDictionary = new Dictionary<string, Action>();

        /// <summary>
        /// When true, OnEnable starts the timeline without SetupTimeline, so it runs with whatever
        /// ProgrammingEnvironment it already holds.
        /// </summary>
        public bool PlayOnEnable = false;

        private Action mOnTimelineFinishedDelegate;

        /// <summary>
        /// The explicit accessors keep the delegate in a private field that FinishTimline invokes.
        /// </summary>
        public event Action OnTimelineFinished
        {
            add { mOnTimelineFinishedDelegate += value; }
            remove { mOnTimelineFinishedDelegate -= value; }
        }

        private MecanimManager mSourceMecanimManager;
        private MecanimManager mTargetMecanimManager;

        /// <summary>
        /// Captured in SetupTimeline and restored by Reset.
        /// </summary>
        private Vector3 mInitialPositionSource;
        private Vector3 mInitialPositionTarget;
        private VisualActivityParameterBuilder mVisualActivityParameterBuilder;

        private void Awake()
        {
            // Assigns the static logger instance, so every later Logger call goes through a
            // UnityLogger.
            Logger.LoggerInstance = new UnityLogger(true);
            // The true argument includes inactive children; the first Timeline found is used.
            mTimeline = GetComponentsInChildren<Timeline>(true).FirstOrDefaultAotCompatible();

            if (mTimeline == null)
            {
                UnityEngine.Debug.LogError("Timeline not set.");
                // Without a Timeline, no buttons are registered.
                return;
            }

            PrepareButtons();
        }

        private void ResetAndDeactivate()
        {
            mTimeline.ResetAndDeactivate();
        }

        private void SetupTimeline(Action setup)
        {
            // A fresh builder for each start, so parameters and environment entries from an
            // earlier run aren't carried over.
            mVisualActivityParameterBuilder = new VisualActivityParameterBuilder(null);
            if (Source != null)
            {
                mSourceMecanimManager = CreateMecanimManager(Source);
                // Id 12 matches WithAgentSourceId(12) below and the ForcedMovementConfiguration
                // built in SelfPullTimeline.
                var source = new FakeVisualEntity(null)
                {
                GameObject = Source,
                                              MecanimManager = mSourceMecanimManager,
                                              ID = 12
                };

                // The grid position truncates x and z toward zero: (3.7, 0, -1.2) gives (3, -1).
                mVisualActivityParameterBuilder.WithSource(source)
                                             .WithSourceGridPosition(new IntVector2D((int)(Source.transform.position.x),
                                                                                     (int)(Source.transform.position.z)));

                // The source also stands in as target and main target, so a run without Target
                // still has both.
                mVisualActivityParameterBuilder.WithTarget(source);
                mVisualActivityParameterBuilder.WithMainTarget(source);
                mInitialPositionSource = Source.transform.position;
            }

            if (Target != null)
            {
                mTargetMecanimManager = CreateMecanimManager(Target);
                // Id 21 is the agent that the damage feedback and the Pull and push configurations
                // refer to.
                var target = new FakeVisualEntity(null)
                {
                GameObject = Target,
                                              MecanimManager = mTargetMecanimManager,
                                              ID = 21
                };

			    // One DirectDamage feedback against agent 21 from agent 12, carrying the
			    // DamageContext set on this component.
			    IEffectFeedback effectFeedback = new EffectFeedbackBuilder().AddLogicEffectFeedback(21,
													new DamageEffectFeedback("DirectDamage",
															  1.0f,
															  1,
															  StatisticsDamageReason.DirectDamage, DamageContext))
                                           .WithAgentTargetId(21)
                                           .WithAgentSourceId(12)
                                           .Build();

                mVisualActivityParameterBuilder.WithVisualActivityParameterSource(effectFeedback)
                                             .WithTarget(target)
                                             .WithTargetGridPosition(new IntVector2D((int)(Target.transform.position.x),
                                                                                     (int)(Target.transform.position.z)))
                                             .WithTargetWorldPosition(Target.transform.position.ToVector2D());

                mInitialPositionTarget = Target.transform.position;
            }

            // Assigned before setup, because setup is what starts the timeline.
            mTimeline.FinishedCallback = FinishTimline;
            setup();
        }

        private void DefaultTimeline()
        {
            // No ForcedMovementConfiguration is added here.
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        private void SelfPullTimeline()
        {
            // Works on the ground plane: the x and z of each position become the two Vector2D
            // components.
            var start = new Vector2D(Source.transform.position.x, Source.transform.position.z);
            var end = new Vector2D(Target.transform.position.x, Target.transform.position.z);
            var diffVec = (end - start);
            var nVec = Vector2D.Normalized(diffVec);


            // The configuration is for agent 12, so the source is the one that moves.
            var forcedMovementConfiguration = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.ForcedMovementConfiguration(12);

            // The destination is one unit short of the target on the line from the source: source
            // (0,0) and target (4,0) give nVec (1,0) and end - nVec = (3,0).
            forcedMovementConfiguration.Movements.Add(0, new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.TimelineEntityMovement(end - nVec, String.Empty));

            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        private void PullTimeline()
        {
            var start = new Vector2D(Source.transform.position.x, Source.transform.position.z);
            var end = new Vector2D(Target.transform.position.x, Target.transform.position.z);
            var diffVec = (end - start);
            var nVec = Vector2D.Normalized(diffVec);


            // Agent 21 this time, so the target is moved to that same spot, one unit back toward
            // the source.
            var forcedMovementConfiguration = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.ForcedMovementConfiguration(21);

            forcedMovementConfiguration.Movements.Add(0, new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.TimelineEntityMovement(end - nVec, String.Empty));

            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        private void PushTimeline()
        {
            var forcedMovementConfiguration = SetPushPositions();
            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        /// <summary>
        /// Shared by the three push variants so they all use the same destination.
        /// </summary>
        private RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.ForcedMovementConfiguration SetPushPositions()
        {
            var start = new Vector2D(Source.transform.position.x, Source.transform.position.z);
            var end = new Vector2D(Target.transform.position.x, Target.transform.position.z);
            var diffVec = (end - start);
            var nVec = Vector2D.Normalized(diffVec);

            var forcedMovementConfiguration = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.ForcedMovementConfiguration(21);

            // One unit past the target, away from the source: source (0,0) and target (4,0) give
            // (5,0).
            forcedMovementConfiguration.Movements.Add(0, new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.TimelineEntityMovement(end + nVec * 1.0f, String.Empty));
            return forcedMovementConfiguration;
        }

        private void PushIncludingFallingDownTimeline()
        {
            var forcedMovementConfiguration = SetPushPositions();
            // The same push, with falling down added through the configuration flag.
            forcedMovementConfiguration.IncludesFallDown = true;

            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();

        }

        private void PushIncludingSquashTimeline()
        {
            var forcedMovementConfiguration = SetPushPositions();
            forcedMovementConfiguration.IncludesSquash = true;

            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        private void SquashTimeline()
        {
            // No movement entry is added; only the squash flag is set for agent 21.
            var forcedMovementConfiguration = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines.ForcedMovementConfiguration(21);
            forcedMovementConfiguration.IncludesSquash = true;

            mVisualActivityParameterBuilder.WithEnvironmentParameter(forcedMovementConfiguration);
            mTimeline.ProgrammingEnvironment = mVisualActivityParameterBuilder.Build();
            mTimeline.StartTimeline();
        }

        void OnEnable()
        {
            // Awake has already run for this object, so mTimeline is set unless Awake found none.
            if (PlayOnEnable)
                Execute();
        }

        void Update()
        {
            // The timeline and the animation managers are stepped from here each frame; the
            // managers exist only after a setup that had Source or Target.
            mTimeline.Update();
            if (mSourceMecanimManager != null) mSourceMecanimManager.Update(UnityEngine.Time.deltaTime);
            if (mTargetMecanimManager != null) mTargetMecanimManager.Update(UnityEngine.Time.deltaTime);
        }

        void OnGUI()
        {
            foreach (var button in mButtonDictionary)
            {
                if (GUILayout.Button(button.Key))
                {
                    // GUILayout.Button returns true in the OnGUI call that handles the click, so
                    // the action runs once per click.
                    button.Value();
                }
            }
        }

        private void PrepareButtons()
        {
            mButtonDictionary.Add("Start [no Movement]", () => SetupTimeline(DefaultTimeline));
            mButtonDictionary.Add("Start [SelfPull]", () => SetupTimeline(SelfPullTimeline));
            mButtonDictionary.Add("Start [Push]", () => SetupTimeline(PushTimeline));
            mButtonDictionary.Add("Start [Push & Falldown]", () => SetupTimeline(PushIncludingFallingDownTimeline));
            mButtonDictionary.Add("Start [Push & Squash]", () => SetupTimeline(PushIncludingSquashTimeline));
            mButtonDictionary.Add("Start [No Movement, but Squash]", () => SetupTimeline(SquashTimeline));
            mButtonDictionary.Add("Start [Pull]", () => SetupTimeline(PullTimeline));
            // Resets the timeline only; object positions are restored by Reset, not by this
            // button.
            mButtonDictionary.Add("[Reset & Deactivate]", ResetAndDeactivate);
        }

        /// <summary>
        /// Unity also calls a method named Reset in the editor when the component is added or reset
        /// from the inspector.
        /// </summary>
        private void Reset()
        {
            mTimeline.ResetAndDeactivate();
            if (Source != null) Source.transform.position = mInitialPositionSource;
            if (Target != null) Target.transform.position = mInitialPositionTarget;
        }

        /// <summary>
        /// Builds an animation manager wired to the object's VisualAgentComponent, giving each fake
        /// entity its own animation handling.
        /// </summary>
        private MecanimManager CreateMecanimManager(GameObject go)
        {
            var componentManager = new ComponentManager();
            var visualAgentComponent = componentManager.CreateComponentConnector<VisualAgentComponent>(go);
            var animationUtilities = new AnimationUtilities(visualAgentComponent);
            var animationTransitionFactory = new AnimationTransitionFactory(
                new TransitionStateFactory(animationUtilities, 8.0f, 4.0f));

            var mecanimManager = new MecanimManager(
                new RENSAREN.UnityCommons.Animation.Parameter.AnimationParameterFactory(visualAgentComponent),
                animationTransitionFactory,
                new BodyAnimationTransition(), animationUtilities);

            return mecanimManager;
        }

        private void FinishTimline()
        {
            UnityEngine.Debug.Log("timeline finished");
            // The timeline is reset before the OnTimelineFinished subscribers are called.
            mTimeline.ResetAndDeactivate();

            if (mOnTimelineFinishedDelegate != null) mOnTimelineFinishedDelegate();
        }

        public void Execute()
        {
            // Logs and returns when Awake found no Timeline.
            if (mTimeline == null)
            {
                UnityEngine.Debug.LogError("Cannot execute timeline as it is null!");
                return;
            }

            // Starts the timeline as it is, without rebuilding the parameters or setting the
            // finish callback.
            mTimeline.StartTimeline();
        }
    }
}
