/*
 * Plays a Timeline outside the game by building fake visual-activity parameters from GameObjects
 * set in the inspector. Awake finds the child Timeline and records positions. It wraps Source,
 * SourceCore and each target in fake entities with their own MecanimManager, then hands the built
 * parameters and the finish callback to the timeline. Execute starts the timeline and fires
 * FireTimelineEvent; while it plays, Update ticks every MecanimManager and the timeline by hand.
 * Animation events return through ProcessEvent, and FinishTimeline resets state and notifies
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines;
using RENSAREN.Client.Visualization;
using RENSAREN.Content.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using static RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Animation.BodyPart;
using RENSAREN.UnityCommons.Animation.Parameter;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Logging;
using RENSAREN.UnityCommons.Utilities.LogicConnection;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	public class TimelineRunner : MonoBehaviour, IAnimationEventSubscriber
	{
		public GameObject Source;
		public GameObject SourceCore;
		public GameObject[] Targets;
		public GameObject[] OwnTeam;

		[GameLogicId(Allowed = typeof (Factions))]
		public int        Faction1ID;

		public GameObject[] Faction1;
		public DamageContext DamageContext;
		public bool         OutputTimelineDebug;
		public bool         TestScene;
		public bool         PlayOnEnable;
		public string       FireTimelineEvent;
		public bool         ResetPositions;

	    private Timeline                mTimeline;
        private Action                  mOnTimelineFinishedDelegate;
        private MecanimManager          mSourceMecanimManager;
        private MecanimManager[]        mTargetMecanimManagers;
        /// <summary>
        /// Execute sets this and FinishTimeline clears it. Update drives the timeline only while it
        /// is true.
        /// </summary>
        public bool				        mTimlinePlaying;

        private double                   StartTime;
        Dictionary<GameObject, Vector3> mTransformMemento;
	    public event Action OnTimelineFinished
	    {
            add { mOnTimelineFinishedDelegate += value;}
            remove { mOnTimelineFinishedDelegate -= value; }
	    }

	    private void MemorizeInitialPositions()
	    {
	        // Stores world positions. A GameObject listed twice, or Source also in Targets, makes
	        // Dictionary.Add throw; null targets are skipped.
	        mTransformMemento = new Dictionary<GameObject, Vector3>();
	        if (Source != null)
	            mTransformMemento.Add(Source, Source.transform.position);
            foreach (GameObject target in Targets)
            {
                if (target == null)
                    continue;
                Vector3 localPosition = target.transform.position;
                mTransformMemento.Add(target, localPosition);
            }
	    }

	    private void ResetToInitialPositions()
	    {
	        foreach (var keyPairValue in mTransformMemento)
	        {
	            keyPairValue.Key.transform.position = keyPairValue.Value;
	        } 

	    }

		private void Awake()
		{
            Logger.LoggerInstance = new UnityLogger(true);
            mTimeline = GetComponentsInChildren<Timeline>(true).FirstOrDefaultAotCompatible();
            // Without a timeline, Awake stops here, so no parameters are built and Execute later
            // just logs an error.
            if (mTimeline == null)
            {
                Debug.LogError("Timeline not set.");
                return;
            }
            MemorizeInitialPositions();
            var fakeScene = new FakeScene();
            var paramsBuilder = new VisualActivityParameterBuilder(fakeScene);
            
            if (Source != null)
            {
                mSourceMecanimManager = CreateMecanimManager(Source);
                var sourceAgent = new FakeVisualEntity(null)
                {
                    GameObject     = Source,
                    MecanimManager = mSourceMecanimManager,
                    TeamID         = 1
                };
                // Grid positions are world x and z truncated to int. For example, (3.7, 0, -1.2)
                // gives (3, -1).
                paramsBuilder.WithSource(sourceAgent)
					.WithSourceGridPosition(new Core.Compatibility.Math.IntVector2D((int)Source.transform.position.x, (int)Source.transform.position.z));

                // When Source is set, Targets must be non-empty with a non-null first entry,
                // because that entry supplies the target world position.
                GameObject target1Go = Targets.FirstOrDefaultAotCompatible();
                var targetWorldPosition = new Core.Compatibility.Math.Vector2D((int)target1Go.transform.position.x, (int)target1Go.transform.position.z);
                paramsBuilder
                    .WithTargetWorldPosition(targetWorldPosition);

                if (SourceCore != null)
                {
                    FakeVisualEntity sourceCoreAgent = new FakeVisualEntity(null)
                    {
                        GameObject     = SourceCore,
                        MecanimManager = CreateMecanimManager(SourceCore),
                        TeamID         = 1,
                    };
                    paramsBuilder.WithSourceCore(sourceCoreAgent);
                }
            }
            var source = new EffectFeedbackBuilder()
                .WithAgentSourceId(0);
            // The array matches Targets index for index. A null target leaves a null slot, which
            // Update skips.
            mTargetMecanimManagers = new MecanimManager[Targets.Length];
            for (int i = 0; i < Targets.Length; i++)
            {
                // Target IDs start at 2 in array order, while the source uses agent id 0. For
                // example, with Targets [A, B] and B in OwnTeam, A gets ID 2 and team 2, and B
                // gets ID 3 and team 1. A target in Faction1 gets Faction1ID; others get 0.
                int feedbackIndex = 2 + i;
				GameObject go = Targets[i];
				if (go == null)
					continue;
				mTargetMecanimManagers[i] = CreateMecanimManager(go);
                var target = new FakeVisualEntity(null)
                {
                    GameObject = go,
                    MecanimManager = mTargetMecanimManagers[i],
                    ID = feedbackIndex,
                    WorldPosition = go.transform.position.ToVector2D(),
                    TeamID = OwnTeam.ContainsAotCompatible(go) ? 1 : 2,
                    FactionID = (ulong)(Faction1.ContainsAotCompatible(go) ? Faction1ID : 0L)

                };
                
				var targetGridPosition = new Core.Compatibility.Math.IntVector2D((int)go.transform.position.x, (int)go.transform.position.z);
				paramsBuilder
					.WithTarget(target)
					.WithTargetGridPosition(targetGridPosition);
				// The first target, if not null, becomes the main target. It also gets its
				// untruncated world position and is the feedback's target agent.
				if(i==0)
				{
					paramsBuilder.WithMainTarget(target)
						.WithTargetGridPosition(targetGridPosition)
						.WithTargetWorldPosition(go.transform.position.ToVector2D());
					source.WithAgentTargetId(feedbackIndex);
				}

                // Every non-null target gets one DirectDamage feedback under its ID.
                source.AddLogicEffectFeedback(feedbackIndex, new DamageEffectFeedback("DirectDamage", 1.0f,  1, StatisticsDamageReason.DirectDamage, DamageContext));
            }
            if (TestScene)
            {
                paramsBuilder.InTestScene();
            }
            var parameters = paramsBuilder
                .WithVisualActivityParameterSource(source.Build())
                .Build();
            
            mTimeline.ProgrammingEnvironment = parameters;
            // The timeline calls FinishTimeline when it completes.
            mTimeline.FinishedCallback = FinishTimeline;
		}

		private void OnEnable()
		{
			// This works because Unity runs Awake before OnEnable on the same object.
			if (PlayOnEnable)
				Execute();
		}

		private void Update()
		{
		    if (mTimlinePlaying)
		    {
                // Animation does not advance on its own here. Each MecanimManager is advanced by
                // the frame time before the timeline updates.
                if(mSourceMecanimManager!=null) mSourceMecanimManager.Update(Time.deltaTime);
                foreach (MecanimManager mecanimManager in mTargetMecanimManagers)
                    if (mecanimManager != null)
                        mecanimManager.Update(Time.deltaTime);
                mTimeline.Update();
                LogTimelineDebug();
		    }
		    else if (TestScene && Input.GetKeyDown(KeyCode.Space))
		    {
		        // In a test scene, Space replays the timeline once the previous run has finished.
		        Execute();
		    }

		}

		private void LogTimelineDebug()
		{
			// While OutputTimelineDebug is on, every queued debug event is drained each frame.
			if (OutputTimelineDebug)
				while (mTimeline.DebugEvents.EventCount>0)
				{
					var dbgEvt = mTimeline.DebugEvents.Get();
					Debug.Log(dbgEvt);
				}
		}

		private MecanimManager CreateMecanimManager(GameObject go)
		{
			var componentManager = new ComponentManager();
			VisualAgentComponent agent = componentManager.CreateComponentConnector<VisualAgentComponent>(go);
			var animationUtilities = new AnimationUtilities(agent);
			var animationTransitionFactory = new AnimationTransitionFactory(new TransitionStateFactory(animationUtilities, 8f, 4f));
			var mecanimManager = new MecanimManager(
                new AnimationParameterFactory(agent),
				animationTransitionFactory,
				new BodyAnimationTransition(),
                animationUtilities);

		    // If the character has no CharacterEventHandler, one is created on the first
		    // Animator's GameObject, which must exist. Either way, this runner receives the
		    // animation events.
		    CharacterEventHandler evts = go.GetComponentsInChildren<CharacterEventHandler>(true).FirstOrDefaultAotCompatible();
		    if (evts == null)
		    {
                var animator = go.GetComponentsInChildren<Animator>(true).FirstOrDefaultAotCompatible();
                GameObject goToAttachEvt = animator.gameObject;
                evts = componentManager.CreateComponentConnector<CharacterEventHandler>(goToAttachEvt);
		    }
		    evts.SubscribeToAnimationEvents(this);

			return mecanimManager;
		}

	    /// <summary>
	    /// The timeline is reset before positions are restored, and subscribers are notified last.
	    /// </summary>
	    private void FinishTimeline()
	    {
	        mTimlinePlaying = false;
	        mTimeline.ResetAndDeactivate();
            if(ResetPositions) ResetToInitialPositions();
            if (TestScene)
                Debug.Log("TimelineRunner.cs: Timeline Finished in " + (Time.time - StartTime) + " seconds.");
	        if(mOnTimelineFinishedDelegate!=null) mOnTimelineFinishedDelegate.Invoke();
	    }

	    public void Execute()
		{
		    if (mTimeline == null)
		    {
                Debug.LogError("Cannot execute timeline as it is null!");
		        return;
		    }
            // The start time is only logged when a test scene finishes.
            StartTime = Time.realtimeSinceStartup;
			mTimeline.StartTimeline();
			mTimeline.FireEvent(FireTimelineEvent);
		    mTimlinePlaying = true;
            
		}

		public void ProcessEvent(string eventName)
		{
            // Animation events from the subscribed characters reach the timeline under the same
            // name.
            mTimeline.FireEvent(eventName);
		}

		public void UnSubScribe()
		{
		}
	}
}
