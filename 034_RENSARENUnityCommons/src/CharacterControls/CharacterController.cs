/*
 * Drives a Unity character's visible behaviour from game-logic calls. It turns movement, cover,
 * side steps, aiming, skills, stance and awareness into Animator parameters, layer weights, IK
 * targets, selection-collider shapes, audio switches and idle-bark toggles. Float parameters
 * listed in AnimatorParameterSettings are tweened rather than set. OnUpdate advances each running
 * tween every frame and invokes its completion callback. Much of the sequencing hangs on those
 * callbacks and on the animation events SideStepFinished, AimingStanceFinished, AimingStanceEnded,
 * StartActionEnded and EndActionEnded. Side steps run one at a time: a request made while one
 * executes waits in a single queued slot, and Awake has to run before other calls because most
 * methods use the Animator, fader, capsule and settings it caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Inspectors;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions.RecoilsSettings;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization;
using RENSAREN.UnityCommons.Visualization.Utilities;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.UnityGUI;
using RootMotion.FinalIK;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Physics = RENSAREN.UnityCommons.Visualization.Utilities.Physics;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;
using SpecialMoveType = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.HeightConquerType;
using StateMachineBehaviour = UnityEngine.StateMachineBehaviour;
using Color = UnityEngine.Color;

namespace RENSAREN.UnityCommons.CharacterControls
{
    /// <summary>
    /// Serves as its own movement controls (MovementControls returns this) and as a snapshot
    /// source. Most public calls only write Animator state and return; completion is reported later
    /// through tween callbacks or animation events.
    /// </summary>
    public class CharacterController : AnUnityEntityController, IUnityCharacterController, IJanCharacterMovementControls, ISnapshotable<CharacterControllerSnapshot>
    {
        /// <summary>
        /// Scratch buffer for OnUpdate: tweens that reach their end during a frame are collected
        /// here. They are then removed from mRunningAnimations, their callbacks are invoked, and
        /// the buffer is cleared at the end of the frame.
        /// </summary>
        private readonly Dictionary<string, Action> mFinishedAnimations = new Dictionary<string, Action>(5);
        /// <summary>
        /// Holds one running tween per Animator float parameter name. A new Set for the same name
        /// replaces the entry together with its Finished callback.
        /// </summary>
        private readonly Dictionary<string, AnimatorParameterAnimation> mRunningAnimations = new Dictionary<string, AnimatorParameterAnimation>();

        /// <summary>
        /// Linear tween state. Elapsed is normalized progress from 0 to 1 and TimeScale is the
        /// reciprocal of the duration, so TimeScale 4 completes after 0.25 seconds of accumulated
        /// delta time.
        /// </summary>
        private class AnimatorParameterAnimation
        {
            public float From;
            public float To;
            public float TimeScale;
            public float Elapsed;
            public Action Finished;
        }

        /// <summary>
        /// Inspector row read by GetLocomotionSpeed. A row whose VisualStateId is 0 is the fallback
        /// for its locomotion type when no row matches the current visual state exactly.
        /// </summary>
        [Serializable]
        public class LocomotionSpeed
        {
            [GameLogicIdField(typeof (GameLogicIDs.LocomotionTypes))]
            public int LocomotionType;
            /// <summary>
            /// Returned by GetCurrentMovementSpeed; StartMovement derives the fader duration from
            /// it.
            /// </summary>
            public float Speed;
            public AudioParameters.StepType AudioStepType;
            [GameLogicIdField(typeof (GameLogicIDs.States))]
            public int VisualStateId;
        }

        /// <summary>
        /// Index into ColliderSettings used when no setting matches the current stance, crouch and
        /// awareness. A value past the end of the array falls back to index 0.
        /// </summary>
        public int FallbackColliderSettingId;

        /// <summary>
        /// Matched against mCurrentVisualState by SettingMatchesCurrentAwareness; Ignore matches
        /// every state.
        /// </summary>
        public enum ColliderAwareness
        {
            Ignore,
            Unaware,
            Suspicious,
            Combat,
            Panic,
            NotInCombat,
            NotInPanic
        }

        /// <summary>
        /// The values equal the game-logic state ids, so UpdateCollider can compare a setting's
        /// stance with mCurrentStance through an int cast.
        /// </summary>
        public enum ColliderStance
        {
            StanceCombat = GameLogicIDs.States.StanceCombat,
            StanceProne = GameLogicIDs.States.StanceProne,
            StanceFallen = GameLogicIDs.States.StanceFallen
        }

        /// <summary>
        /// Ignore (-1) matches any crouch state. Standing and Crouched compare directly with
        /// mCurrentlyCrouched, which UpdateCrouched keeps at 0 or 1.
        /// </summary>
        public enum ColliderCrouched
        {
            Ignore = -1,
            Standing = 0,
            Crouched = 1
        }

        /// <summary>
        /// Declared in the order X, Y, Z, so the int cast in SetColliderSettings yields 0, 1 and 2,
        /// the axis numbering CapsuleCollider.direction uses.
        /// </summary>
        public enum CapsuleColliderDirection
        {
            XAxis,
            YAxis,
            ZAxis
        }

        /// <summary>
        /// One candidate shape for the selection capsule. UpdateCollider applies the first entry in
        /// ColliderSettings whose three conditions all hold.
        /// </summary>
        [Serializable]
        public class ColliderSetting
        {
            public string Name;
            public ColliderAwareness Awareness;

            [Header("Conditions")]
            public ColliderStance Stance = ColliderStance.StanceCombat;
            public ColliderCrouched Crouched = ColliderCrouched.Ignore;

            [Header("Settings")]
            public Vector3 Center = Vector3.up;
            public float Radius = 0.3f;
            public float Height = 2.0f;
            public CapsuleColliderDirection Direction = CapsuleColliderDirection.YAxis;
        }

        /// <summary>
        /// Order matters here. The first matching entry wins, so a specific setting has to come
        /// before broader ones that use Ignore or a combined awareness.
        /// </summary>
        public ColliderSetting[] ColliderSettings;

        /// <summary>
        /// Only entries with a TransitionTime above zero are copied into mAnimatorParameterSettings
        /// in Awake. Those are the float parameters that Set tweens instead of writing directly.
        /// </summary>
        [ReSharper.UsedImplicitly]
        public AnimatorParameterSettings[] AnimatorParameterSettings;

        public List<LocomotionSpeed> LocomotionSpeeds = new List<LocomotionSpeed>();

        /// <summary>
        /// Disabled by SetRagdoll(true) and re-enabled by SetRagdoll(false).
        /// </summary>
        [ReSharper.UsedImplicitly]
        public Behaviour[] DeactivateOnDeath;

        /// <summary>
        /// Used by UpdateRecoilSettings while the stance is StanceCombat; ProneRecoilSettings
        /// covers every other stance.
        /// </summary>
        public RecoilSettingsBehaviour RecoilSettings;
        public RecoilSettingsBehaviour ProneRecoilSettings;

        /// <summary>
        /// When false, PublishFootStepEvent returns before spawning any footstep visualization.
        /// </summary>
        public bool ShowStepSoundVisualization;

        /// <summary>
        /// Chooses the footstep visualization radius and fixes the IsHeavy animator flag in
        /// Initialize.
        /// </summary>
        [GameLogicIdField(typeof(GameLogicIDs.BodyTypes))]
        public int CharacterBodyType;

        private Animator mAnimator;
        /// <summary>
        /// Keyed by parameter name and filled in Awake. The tweening path of the float Set reads
        /// it, so that path cannot run before Awake.
        /// </summary>
        private Dictionary<string, AnimatorParameterSettings> mAnimatorParameterSettings;

        /// <summary>
        /// When false, UpdateCrouched always yields standing and MoveIntoCover clears every peek
        /// flag.
        /// </summary>
        public bool IsAllowedToCrouch = true;

        private CharacterControllerVisibilityFader mCharacterFader;
        /// <summary>
        /// Last state passed to SetVisualState. Collider matching and the locomotion speed lookup
        /// read it.
        /// </summary>
        private int mCurrentVisualState = GameLogicIDs.States.AwarenessUnaware;
        /// <summary>
        /// Last stance passed to SetStance. It selects both the recoil settings set and the
        /// collider setting.
        /// </summary>
        private int mCurrentStance = GameLogicIDs.States.StanceCombat;
        /// <summary>
        /// EndSkill and EndActionEnded can arrive in either order, and whichever comes second runs
        /// the callback. The flag below records that the animation end came first with no callback
        /// waiting.
        /// </summary>
        private Action mEndActionFinishedCallback;
        private bool mEndActionFinishedCallbackAlreadyExecuted;
        /// <summary>
        /// Requested arm override state, remembered so RestoreUnarmedOverrideLayer can reapply it
        /// once every disable is undone.
        /// </summary>
        private bool mIsUnarmedOverrideLayerActive;
        /// <summary>
        /// Set by StartMovement and cleared by MovementFinished. While it is null, the
        /// current-speed lookup falls back to 1.
        /// </summary>
        private ILocomotionParameters mLocomotionParameters;
        private MoveTransform mMovementController;
        /// <summary>
        /// BarkOnIdle components to re-enable when idle barks resume. PauseIdleBarks fills this
        /// list, and EnableIdleBarks edits it while barks are paused.
        /// </summary>
        private List<BarkOnIdle> mEnabledIdleBarks = new List<BarkOnIdle>();
        /// <summary>
        /// Cover and concealment links of the stored path position, read by UpdateCrouched.
        /// </summary>
        private EvaluatedPathPosition.EvaluatedProperties mPositionProperties;
        /// <summary>
        /// Capsule on the same GameObject, used as the selection collider. ColliderSettings reshape
        /// it and SetPickable toggles it.
        /// </summary>
        private Collider mSelectionCollider;
        /// <summary>
        /// True while a skill forces the character visible. During that time, writes to Visible go
        /// to mStoredVisibility instead of the fader.
        /// </summary>
        private bool mShouldPerformSkillVisible;

        private Action mStartActionFinishedCallback;
        private StateMachineBehaviour[] mStateBehaviours;
        private bool mStoredVisibility;
        /// <summary>
        /// Nesting count of DisableUnarmedOverrideLayer calls. The arm override weight follows
        /// mIsUnarmedOverrideLayerActive only while this count is 0.
        /// </summary>
        private int mUnarmedOverrideLayerDisabled;
        private IBattleAudioManager mAudioManager;
        private GameObject mStepSoundVisualizationPrefab;
        /// <summary>
        /// While true, enable requests for idle barks edit mEnabledIdleBarks instead of toggling
        /// the components.
        /// </summary>
        private bool mIdleBarksPaused;

        /// <summary>
        /// Arguments of one side-step request, kept so the request can be queued and replayed by
        /// AnimationEvent and so aiming can read the source and target later. TargetPosition is a
        /// function, so the target is evaluated at the point of use.
        /// </summary>
        private class SideSteppingData
        {
            public bool IsSideStepping;
            public bool ForceNewSideStepping;
            public bool IsAiming;
            public Vector3 SourcePosition;
            public Vector3? SideStepDirection;
            public Action OnFinished;
            public Action OnStart;
            public Func<Vector3> TargetPosition;
        }

        /// <summary>
        /// The first field is the running step and the second a single queued step that a newer
        /// request overwrites. mIsExecutingSideStepping decides whether SideStep runs a request now
        /// or queues it.
        /// </summary>
        private SideSteppingData mCurrentSideSteppingInfo;
        private SideSteppingData mNextSideSteppingInfo;
        private bool mIsExecutingSideStepping;
        /// <summary>
        /// Set synchronously by SetAiming, before the aim tween or the stance event finishes.
        /// </summary>
        private bool mIsCurrentlyAiming;
        /// <summary>
        /// GameObject created by AimAtTarget to serve as the AimIK target.
        /// </summary>
        private GameObject mAimTarget;
        private Recoil mRecoilComponent;
        /// <summary>
        /// Recoil profile id last requested. While it is Undefined, SetStance skips the recoil
        /// update.
        /// </summary>
        private RecoilSettingIds mCurrentRecoilSettingsId;

        /// <summary>
        /// Runs the action on every state machine behaviour of the Animator that implements T.
        /// mStateBehaviours is cached in Initialize, so this needs Initialize to have run.
        /// </summary>
        public void ApplyToBehaviours<T>(Action<T> action)
        {
            foreach (var b in mStateBehaviours.OfType<T>())
            {
                action(b);
            }
        }

        /// <summary>
        /// Moves the character with no animation. WorldPosition snaps to the topmost walkable
        /// surface, the next-position flags are written without a special animation, and crouching
        /// is re-evaluated against the new properties.
        /// </summary>
        public virtual void InstantMoveTo(IntVector2D gridPosition, Vector3 position, Action callback, PathPositionProperties properties)
        {
            SetPosition(gridPosition, position);
            SetNextPositionProperties(properties.Properties, false);
            mPositionProperties = properties.Properties;

            UpdateCrouched();
        }

        /// <summary>
        /// Hands the path to the MoveTransform created in Initialize, which OnUpdate advances every
        /// frame.
        /// </summary>
        public void MovePath(ILocomotionParameters locomotionParameters, IList<CharacterPathPosition> positions)
        {
            mMovementController.MovePath(locomotionParameters, positions);
        }

        public virtual void ResumeMove()
        {
            mMovementController.ResumeMove();
        }

        /// <summary>
        /// Faces the target and arms each ISpecialMoveHandler to snap to the target and run the
        /// callback on finish. It then writes the type and rounded height differences and fires
        /// Execute. Mathf.RoundToInt turns 1.4 into 1 and 1.6 into 2, so the animator receives
        /// whole numbers.
        /// </summary>
        public void SpecialTransition(Vector3 targetPosition, float introHeightDiff, float outroHeightDiff, SpecialMoveType heightConquerType, Action callback)
        {
            LookInTargetDirection(targetPosition);
            ApplyToBehaviours<ISpecialMoveHandler>(handler => handler.CallOnFinished(FinishedSpecialAnimationCallback(targetPosition, callback)));
            Set(AnimatorParameters.TransitionType, heightConquerType);
            Set(AnimatorParameters.IntroHeight, Mathf.RoundToInt(introHeightDiff));
            Set(AnimatorParameters.OutroHeight, Mathf.RoundToInt(outroHeightDiff));
            Trigger(AnimatorParameters.Execute);
        }

        /// <summary>
        /// Writes flags the animator reads for the next movement step. The properties are also kept
        /// for UpdateCrouched.
        /// </summary>
        public void SetNextPositionProperties(EvaluatedPathPosition.EvaluatedProperties properties, bool isSpecialAnimation)
        {
            mPositionProperties = properties;
            AnimatorController.SetBool(AnimatorParameters.MovmentIsGoingToDie.Name, properties.IsDead);
            AnimatorController.SetBool(AnimatorParameters.IsNextSpecialAnimation.Name, isSpecialAnimation);
        }

        /// <summary>
        /// Returns the fader to its default duration after StartMovement changed it. Speed is
        /// written directly with no tween, so it reads 0 at once, and IsMoving goes false.
        /// </summary>
        public virtual void MovementFinished(EvaluatedPathPosition finalEntry, bool updateCrouched)
        {
            mCharacterFader.SetFadeDuration(DEFAULT_FADE_DURATION);
            Set(AnimatorParameters.Speed, 0.0f, allowTweening: false);
            Set(AnimatorParameters.IsMoving, false);

            // Clearing this makes GetCurrentMovementSpeedWithoutLocomotionParameters return the
            // default 1 until the next StartMovement.
            mLocomotionParameters = null;
            mPositionProperties = finalEntry.Properties;

            if (updateCrouched)
            {
                UpdateCrouched();
            }
        }

        public void EnteringLastMovementTile()
        {
        }

        public void StartMovement(ILocomotionParameters locomotionParameters)
        {
            mLocomotionParameters = locomotionParameters;

            // The fade lasts half the reciprocal speed. Speed 2 gives 1 / 2 / 2 = 0.25 seconds; an
            // unmatched locomotion type falls back to speed 1 and 0.5 seconds.
            float customFadeTime = 1.0f / GetCurrentMovementSpeed(locomotionParameters) / 2;
            mCharacterFader.SetFadeDuration(customFadeTime);

            Set(AnimatorParameters.IsMoving, true);
            // Crouched goes through the float Set, so it is tweened when AnimatorParameterSettings
            // lists it.
            Set(AnimatorParameters.Crouched, 0.0f);
            Trigger(AnimatorParameters.Execute);
        }

        public void SetAnimatorSpeed(float animatorSpeed, bool allowTweening)
        {
            Set(AnimatorParameters.Speed, animatorSpeed, allowTweening: allowTweening);
        }

        /// <summary>
        /// Sets the step-type audio switch from the LocomotionSpeed row that matches the locomotion
        /// type and current visual state. With no such row it logs an error and the previous switch
        /// stays in place.
        /// </summary>
        public void UpdateStepAudioParameters(ILocomotionParameters locomotionParameters)
        {
            var speed = GetLocomotionSpeed(locomotionParameters);
            if (speed != null)
            {
                mAudioManager.SetGameobject(GameObject, AudioParameters.steptype, speed.AudioStepType);
            }
            else
            {
                Logger.Default.Error($"{nameof (CharacterController)}.{nameof (UpdateStepAudioParameters)}(): Undefined movement parameters for {GameLogicIDs.GetShortPropertyName(locomotionParameters.Id)} and {GameLogicIDs.GetShortPropertyName(mCurrentVisualState)}");
            }
        }

        /// <summary>
        /// Captures the animator parameters, the side-step and aim flags, the enabled state of each
        /// child BarkOnIdle in child order (inactive ones included) and the layer.
        /// </summary>
        public CharacterControllerSnapshot GetSnapshot()
        {
            var snapshot = new CharacterControllerSnapshot
            {
                AnimatorChanges = AnimatorController.GetParametersAsChanges(),
                IsSideStepping = mIsSideStepping,
                IsAiming = mIsCurrentlyAiming,
                BarkOnIdleEnabled = GetComponentsInChildren<BarkOnIdle>(true).Select(b => b.enabled).ToArray(),
                Layer = gameObject.layer
            };
            return snapshot;
        }

        /// <summary>
        /// Restores the animator parameters first and fires OnParametersLoaded afterwards, so the
        /// animator already holds the loaded values when the trigger is set.
        /// </summary>
        public void ApplySnapshot(CharacterControllerSnapshot snapshot)
        {
            AnimatorController.ApplyChanges(snapshot.AnimatorChanges);
            AnimatorController.ApplyChange(new AnimatorParameterChangeTrigger(AnimatorParameters.OnParametersLoaded));
            mIsSideStepping = snapshot.IsSideStepping;
            mIsCurrentlyAiming = snapshot.IsAiming;

            var barkOnIdles = GetComponentsInChildren<BarkOnIdle>(true);
            // Bark flags are paired with components by index, so the child order has to match the
            // snapshot. Only the shorter of the two lengths is applied.
            for (var i = 0; i < Math.Min(barkOnIdles.Length, snapshot.BarkOnIdleEnabled.Length); i++)
            {
                barkOnIdles[i].enabled = snapshot.BarkOnIdleEnabled[i];
            }

            // Unity layers run from 0 to 31, so a negative layer leaves the current layer
            // unchanged.
            if (snapshot.Layer > -1)
            {
                gameObject.layer = snapshot.Layer;
            }
        }

        /// <summary>
        /// Takes over another CharacterController's visible and internal state; a source of any
        /// other controller type is ignored. Positions go through the WorldPosition setter, so they
        /// are snapped again to the walkable surface below.
        /// </summary>
        public override void CopyFrom(IUnityEntityController characterController)
        {
            var source = characterController as CharacterController;
            if (source == null)
            {
                return;
            }
            
            WorldPosition = source.WorldPosition;
            ForwardDirection = source.ForwardDirection;
            CurrentCover = source.CurrentCover;

            // Copies float, int and bool parameters by name. Triggers have no case in the switch
            // and are not copied.
            for (int i = 0; i < source.mAnimator.parameters.Length; i++)
            {
                var type = mAnimator.parameters[i].type;
                var name = mAnimator.parameters[i].name;
                switch (type)
                {
                    case AnimatorControllerParameterType.Float:
                        mAnimator.SetFloat(name, source.mAnimator.GetFloat(name));
                        break;
                    case AnimatorControllerParameterType.Int:
                        mAnimator.SetInteger(name, source.mAnimator.GetInteger(name));
                        break;
                    case AnimatorControllerParameterType.Bool:
                        mAnimator.SetBool(name, source.mAnimator.GetBool(name));
                        break;
                }
            }

            // Layer weights are paired by index, so both animators need the same layer layout.
            for (int i = 0; i < mAnimator.layerCount; i++)
            {
                mAnimator.SetLayerWeight(i, source.mAnimator.GetLayerWeight(i));
            }

            // Delegates and SideSteppingData are reference types, so after this both controllers
            // hold the same callback and side-step instances.
            mCurrentVisualState = source.mCurrentVisualState;
            mEndActionFinishedCallback = source.mEndActionFinishedCallback;
            mEndActionFinishedCallbackAlreadyExecuted = source.mEndActionFinishedCallbackAlreadyExecuted;
            mIsUnarmedOverrideLayerActive = source.mIsUnarmedOverrideLayerActive;
            mLocomotionParameters = source.mLocomotionParameters;
            mPositionProperties = source.mPositionProperties;
            mShouldPerformSkillVisible = source.mShouldPerformSkillVisible;
            mStartActionFinishedCallback = source.mStartActionFinishedCallback;
            mStoredVisibility = source.mStoredVisibility;
            mUnarmedOverrideLayerDisabled = source.mUnarmedOverrideLayerDisabled;
            mCurrentSideSteppingInfo = source.mCurrentSideSteppingInfo;
            mNextSideSteppingInfo = source.mNextSideSteppingInfo;
            mIsExecutingSideStepping = source.mIsExecutingSideStepping;
            mIsCurrentlyAiming = source.mIsCurrentlyAiming;
            mAimTarget = source.mAimTarget;
            mCurrentRecoilSettingsId = source.mCurrentRecoilSettingsId;
            mCurrentStance = source.mCurrentStance;
            mSideStepDebug = source.mSideStepDebug;
            mIsSideStepping = source.mIsSideStepping;
            mAimingOnFinished = source.mAimingOnFinished;
            mAimingIsFinished = source.mAimingIsFinished;
            mAimingStanceIsFinished = source.mAimingStanceIsFinished;
            mCurrentlyCrouched = source.mCurrentlyCrouched;
        }

        /// <summary>
        /// Maps awareness onto the Awareness float with a 0.5-second fade when it is tweened:
        /// Unaware 0, Suspicious 1, Alarmed 2 and Pacified 0. Every listed case except Pacified
        /// pauses idle barks. An unknown state is logged but still stored, and the collider is
        /// re-matched in every case.
        /// </summary>
        public override void SetVisualState(int newState)
        {
            base.SetVisualState(newState);

            mCurrentVisualState = newState;
            switch (newState)
            {
                case GameLogicIDs.States.AwarenessAlarmed:
                    Set(AnimatorParameters.Awareness, 2.0f, customFadeTime: 0.5f);
                    PauseIdleBarks();
                    break;
                case GameLogicIDs.States.AwarenessSuspicious:
                    Set(AnimatorParameters.Awareness, 1.0f, customFadeTime: 0.5f);
                    PauseIdleBarks();
                    break;
                case GameLogicIDs.States.AwarenessUnaware:
                    Set(AnimatorParameters.Awareness, 0.0f, customFadeTime: 0.5f);
                    PauseIdleBarks();
                    break;
                case GameLogicIDs.States.AwarenessPacified:
                    Set(AnimatorParameters.Awareness, 0.0f, customFadeTime: 0.5f);
                    break;
                default:
                    Debug.LogError($"newState {newState} is unkown in GameLogicIDs.States...");
                    break;
            }
            UpdateCollider();
        }

        /// <summary>
        /// Adds the rage arm override as a derived layer of ArmOverrideLayer, or removes it. The
        /// rage base layer weight and the IsEnraged float are switched along with it, all through
        /// AnimatorController changes.
        /// </summary>
        public override void SetEnragedState(bool isEnraged)
        {
            if (isEnraged)
            {
                AnimatorController.AddDerivedLayer(AnimatorLayers.ArmOverrideLayer, new List<Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.AnimatorLayer> {AnimatorLayers.Rage_ArmOverrideLayer});
                AnimatorController.ApplyChange(new AnimatorLayerWeightChange(AnimatorLayers.Rage_BaseLayer, 1.0f));
                AnimatorController.ApplyChange(new AnimatorParameterChangeFloat(AnimatorParameters.IsEnraged, 1.0f));
            }
            else
            {
                AnimatorController.RemoveDerivedLayer(AnimatorLayers.Rage_ArmOverrideLayer);
                AnimatorController.ApplyChange(new AnimatorLayerWeightChange(AnimatorLayers.Rage_BaseLayer, 0.0f));
                AnimatorController.ApplyChange(new AnimatorParameterChangeFloat(AnimatorParameters.IsEnraged, 0.0f));
            }
        }

        #region - Cover/Peeking/SideStepping -

        public override IMovementControls MovementControls => this;

        /// <summary>
        /// Passes a null callback and true for both flags to the base; this override handles the
        /// caller's callback and flags itself. The caller's callback runs synchronously at the end.
        /// </summary>
        public override void MoveIntoCover(ICoverType coverType, Action callback = null, bool setLookAtDirection = true, bool shouldCrouch = true)
        {
            base.MoveIntoCover(coverType, null, true, true);

            // Crouching is re-evaluated only when a side-step record exists and is not a side
            // step. With no record at all, the crouch state stays as it was.
            if (shouldCrouch && mCurrentSideSteppingInfo != null && mCurrentSideSteppingInfo.IsSideStepping == false)
            {
                UpdateCrouched();
            }

            // Update peek settings
            if (IsAllowedToCrouch && mCurrentlyCrouched == 1)
            {
                // Peeks come from the cover type only while crouched, which relies on
                // mCurrentlyCrouched having been updated above. Standing in cover clears all four
                // flags in the else branch.
                Set(AnimatorParameters.CanPeekRight, coverType.AllowedPeeks.CanPeekRight);
                Set(AnimatorParameters.CanPeekLeft, coverType.AllowedPeeks.CanPeekLeft);
                Set(AnimatorParameters.PeekInFront, coverType.AllowedPeeks.PeekInFront);
                Set(AnimatorParameters.CanPeekBack, coverType.AllowedPeeks.CanPeekBack);
            }
            else
            {
                Set(AnimatorParameters.CanPeekRight, false);
                Set(AnimatorParameters.CanPeekLeft, false);
                Set(AnimatorParameters.PeekInFront, false);
                Set(AnimatorParameters.CanPeekBack, false);
            }

            // IsAtWall is true only for FullCover.
            Set(AnimatorParameters.IsAtWall, coverType.Cover is FullCover);

            if (setLookAtDirection)
            {
                // The cover's 2D view direction maps X to world x and Y to world z, with zero
                // height.
                ForwardDirection = new Vector3(coverType.ViewDirection.X, 0, coverType.ViewDirection.Y);
            }

            if (callback != null)
            {
                callback();
            }
        }

        private Action mAimingOnFinished;
        private bool mAimingIsFinished;
        private bool mAimingStanceIsFinished;

        private class SideStepDebug
        {
            public Vector3 StartPosition;
            public Vector3 SideStepPosition;
            public Vector3 StartLookAtVector;
            public Vector3 TargetLookAtVector;
            public Vector3 SourceEyePosition;
            public Vector3 LookAtPosition;
        }

        private bool mShowAimLine;
        private Vector3 mAimingPosition;


        /// <summary>
        /// Stores onFinished, replacing any pending one, then fires AimOn or AimOff and tweens
        /// Aiming to 1 or 0. onFinished runs from FinishAiming only after both AimingFinished and
        /// an AimingStance event have arrived. When Aiming is not tweened, AimingFinished already
        /// runs inside this call.
        /// </summary>
        public override void SetAiming(bool isAiming, Action onFinished)
        {
            mAimingOnFinished = onFinished;
            mIsCurrentlyAiming = isAiming;

            if (isAiming)
            {
                Trigger(AnimatorParameters.AimOn);
                Set(AnimatorParameters.Aiming, 1.0f, AimingFinished, allowTweening: true);
            }
            else
            {
                Trigger(AnimatorParameters.AimOff);
                Set(AnimatorParameters.Aiming, 0.0f, AimingFinished, allowTweening: true);
            }
        }

        /// <summary>
        /// DestroyImmediate removes the object within this call instead of at the end of the frame.
        /// </summary>
        private void RemoveAimTarget()
        {
            if (mAimTarget)
            {
                DestroyImmediate(mAimTarget);
                mAimTarget = null;
            }
        }

        /// <summary>
        /// Setting snaps the character to the topmost walkable collider hit at the given point.
        /// When an audio manager exists, it also sets the surface-type switch from that collider's
        /// level material. With no hit, the value is used unchanged.
        /// </summary>
        public override Vector3 WorldPosition
        {
            get { return base.WorldPosition; }
            set
            {
                var hit = Physics.Instance.GetTopmostWalkableColliderHit(value);
                if (hit != RaycastResult.None)
                {
                    gameObject.transform.position = hit.Position;

                    if (mAudioManager != null)
                    {
                        var surfaceLogic = hit.GetComponent<LogicLevelMaterialHolder>();
                        if (surfaceLogic.Component != null && surfaceLogic.Component.Material != null)
                        {
                            mAudioManager.SetGameobject(GameObject, AudioParameters.surfacetype, surfaceLogic.Component.Material.SurfaceType);
                        }
                    }
                }
                else
                {
                    gameObject.transform.position = value;
                }
            }
        }

        private int mCurrentlyCrouched;


        /// <summary>
        /// Stores the audio manager before base initialization, then wires footstep sounds through
        /// AnimationEvents and configures idle barks from the entity.
        /// </summary>
        public override void InitializeLogic(CalculateLineOfSightToPosition calculateLineOfSightToPosition, IBattleAudioManager audioManager, Entity entity, IUpdateDispatcher updateDispatcher)
        {
            mAudioManager = audioManager;
            base.InitializeLogic(calculateLineOfSightToPosition, audioManager, entity, updateDispatcher);
            AnimationEvents.Subscribe(new FootstepAnimationSoundSubscriber(audioManager, GameObject));

            InitializeIdleBarkLogic(entity);
        }

        /// <summary>
        /// Starts a side step toward a fixed target. onStart runs when the step actually begins,
        /// possibly later if the request is queued. It drops the crouch and sets the side-stepping
        /// state unless the caller wants an explicit exit.
        /// </summary>
        public override void SideStepping(
            Vector3 sourceCellWorldPosition,
            Vector3 targetWorldPosition,
            Vector3? sideStepDirection,
            bool aimAtTarget,
            bool forceNewSideStepping,
            bool useExplicitSideStepExit,
            Action onFinished = null,
            bool isOverwatch = false)
        {
            Action onStart = () =>
                             {
                                 Set(AnimatorParameters.Crouched, 0.0f, customFadeTime: DEFAULT_FADE_DURATION);
                                // With useExplicitSideStepExit this stays false, so
                                // ReturnFromSideStepping animates back only when
                                // alwaysExecuteLeaveSideStep is set.
                                mIsSideStepping = !useExplicitSideStepExit;
                             };

            // Read and cleared by the next AimAtTarget, which uses it to decide whether to push a
            // close aim point further out.
            mIsOverwatch = isOverwatch;

            SideStep(sourceCellWorldPosition, () => targetWorldPosition, sideStepDirection, aimAtTarget, true, forceNewSideStepping, onStart, onFinished);
        }

        /// <summary>
        /// Clears only the executing flag, so the next SideStep runs at once instead of queuing.
        /// Callbacks and queued data are left untouched.
        /// </summary>
        public override void RemoveSideSteppingFlag()
        {
            mIsExecutingSideStepping = false;
        }

        /// <summary>
        /// When a side step is active or forced, animates back to the cover cell; the step's finish
        /// callback then re-enters cover and clears the side-stepping flag. Otherwise onFinished
        /// runs at once.
        /// </summary>
        public override void ReturnFromSideStepping(Vector3D sourceCellPosition, Func<ICoverType> coverType, bool alwaysExecuteLeaveSideStep, Action onFinished, bool shouldCrouch)
        {
            if (mIsSideStepping || alwaysExecuteLeaveSideStep)
            {
                Action onStop = () =>
                                {
                                    var coverTypeToUse = coverType();
                                    MoveIntoCover(coverTypeToUse, onFinished, false, shouldCrouch);
                                    mIsSideStepping = false;
                                };

                // GetTargetPosition already calls MoveIntoCover, so peek and wall flags are
                // refreshed before the return step starts and again when it ends.
                var pos = GetTargetPosition(sourceCellPosition, coverType, shouldCrouch);
                // Vector3.zero still counts as a given direction. The step position is therefore
                // the cell centre itself, and the offset branch of
                // StartSkillCalculateSidestepAngle is taken.
                SideStep(sourceCellPosition.ToVector3(), () => pos, Vector3.zero, false, false, false, null, onStop);
            }
            else
            {
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }

        /// <summary>
        /// onFinished runs immediately, before the skill animation starts. When the skill must be
        /// visible, the current visibility is saved and the fader is forced on until EndActionEnded
        /// restores it.
        /// </summary>
        public override void StartSkill(int skillId, bool shouldExplicitlyPerformVisible, Action onFinished = null)
        {
            if (onFinished != null)
            {
                onFinished();
            }

            mShouldPerformSkillVisible = shouldExplicitlyPerformVisible;
            if (mShouldPerformSkillVisible)
            {
                mStoredVisibility = Visible;
                mCharacterFader.Visible = true;
            }

            Set(AnimatorParameters.SkillAnimationID, skillId);
            Trigger(AnimatorParameters.Execute);
        }

        /// <summary>
        /// Pairs with EndActionEnded. If the end animation has already finished, the callback runs
        /// now and the flag resets; otherwise the callback waits for EndActionEnded.
        /// </summary>
        public override void EndSkill(Action callback)
        {
            base.EndSkill(callback);

            if (mEndActionFinishedCallbackAlreadyExecuted == true)
            {
                mEndActionFinishedCallbackAlreadyExecuted = false;
                if (callback != null)
                {
                    callback();
                }

                return;
            }

            mEndActionFinishedCallback = callback;
        }

        #endregion

        #region - Technical -

        /// <summary>
        /// Switches between an animated and a physics-driven body. Active makes child rigidbodies
        /// dynamic with gravity, enables the child colliders, and disables the listed behaviours
        /// and all animators; inactive reverses each of these.
        /// </summary>
        [ContextMenu("SetRagdoll")]
        public override void SetRagdoll(bool active)
        {
            foreach (var behaviour in DeactivateOnDeath)
            {
                behaviour.enabled = !active;
            }

            foreach (var collider in Components.Rigidbodies)
            {
                collider.isKinematic = !active;
                collider.useGravity = active;
            }

            foreach (var collider in Components.Colliders)
            {
                collider.enabled = active;
            }

            // Set after the collider loop, so the root collider ends up opposite the ragdoll
            // colliders even if Components.Colliders contains it.
            GetComponent<Collider>().enabled = !active;

            var rb = gameObject.GetComponent<Rigidbody>();
            // The root rigidbody takes the active value itself, whereas the child rigidbodies take
            // its inverse.
            rb.isKinematic = active;
            rb.useGravity = active;

            foreach (var animator in Components.Animators)
            {
                animator.enabled = !active;
            }
        }

        /// <summary>
        /// OnUpdate sets this from Visible every frame, so a direct call holds only until the next
        /// update.
        /// </summary>
        public override void SetPickable(bool pickable)
        {
            mSelectionCollider.enabled = pickable;
        }

        #endregion

        #region - Overrides -

        /// <summary>
        /// The weight changes only while no disable is pending. The requested state is kept for
        /// RestoreUnarmedOverrideLayer either way.
        /// </summary>
        public override void SetUnarmedOverrideLayer(bool active)
        {
            mIsUnarmedOverrideLayerActive = active;
            if (mUnarmedOverrideLayerDisabled == 0)
            {
                SetLayerWeight(AnimatorLayers.ArmOverrideLayer, active ? 1.0f : 0.0f);
            }
        }

        /// <summary>
        /// Disables nest, so each call needs a matching RestoreUnarmedOverrideLayer. Example: two
        /// disables followed by SetUnarmedOverrideLayer(true) keep the weight at 0 until the second
        /// restore sets it to 1.
        /// </summary>
        public override void DisableUnarmedOverrideLayer()
        {
            mUnarmedOverrideLayerDisabled++;
            SetLayerWeight(AnimatorLayers.ArmOverrideLayer, 0.0f);
        }

        public override void RestoreUnarmedOverrideLayer()
        {
            mUnarmedOverrideLayerDisabled--;
            if (mUnarmedOverrideLayerDisabled == 0)
            {
                SetLayerWeight(AnimatorLayers.ArmOverrideLayer, mIsUnarmedOverrideLayerActive ? 1.0f : 0.0f);
            }
            else if (mUnarmedOverrideLayerDisabled < 0)
            {
                // An unmatched restore is clamped back to zero with a warning and leaves the layer
                // weight alone.
                Debug.LogWarning($"mOverrideDisabled ({mUnarmedOverrideLayerDisabled}) is smaller than zero, resetting to zero!");
                mUnarmedOverrideLayerDisabled = 0;
            }
        }

        #endregion

        public override void SetRenderDisabledIfInvisible(bool deactivateRenderers)
        {
            mCharacterFader.SetRendererDisabledIfInvisible(deactivateRenderers);
        }

        /// <summary>
        /// While a skill forces visibility, writes are held in mStoredVisibility for EndActionEnded
        /// to apply. A BarkOnIdle on the same GameObject receives the requested value in either
        /// case.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return mCharacterFader.Visible;
            }
            set
            {
                if (mShouldPerformSkillVisible)
                {
                    mStoredVisibility = value;
                }
                else
                {
                    mCharacterFader.Visible = value;
                }

                var barkOnIdle = GetComponent<BarkOnIdle>();
                if (barkOnIdle != null)
                {
                    barkOnIdle.ownerIsVisible = value;
                }
            }
        }

        public override void PublishAudioEvent(string eventName)
        {
            if (mAudioManager != null)
            {
                mAudioManager.Trigger(GameObject, new AudioGameobjectEvent(eventName));
            }
        }

        /// <summary>
        /// Stores the id and applies the matching recoil profile at once.
        /// </summary>
        public override void SetRecoilSettings(RecoilSettingIds settingId)
        {
            mCurrentRecoilSettingsId = settingId;
            UpdateRecoilSettings();
        }

        /// <summary>
        /// Recoil is re-applied only once an id has been set, while the collider is re-matched on
        /// every call.
        /// </summary>
        public override void SetStance(int stance)
        {
            mCurrentStance = stance;
            if (mCurrentRecoilSettingsId != RecoilSettingIds.Undefined)
            {
                UpdateRecoilSettings();
            }

            UpdateCollider();
        }

        /// <summary>
        /// Applies the first ColliderSettings entry whose stance, crouch and awareness all match,
        /// and the fallback index when none does. Example: with three settings, no match and
        /// FallbackColliderSettingId 5, entry 0 is applied. A null or empty array leaves the
        /// collider unchanged.
        /// </summary>
        private void UpdateCollider()
        {
            if (ColliderSettings == null || ColliderSettings.Length < 1)
            {
                return;
            }

            foreach (var colliderSetting in ColliderSettings)
            {
                var matchesStance = mCurrentStance == (int) colliderSetting.Stance;
                var matchesCrouched = colliderSetting.Crouched == ColliderCrouched.Ignore || (int) colliderSetting.Crouched == mCurrentlyCrouched;
                var matchesAwarness = SettingMatchesCurrentAwareness(colliderSetting.Awareness);

                if (matchesStance & matchesCrouched & matchesAwarness)
                {
                    SetColliderSettings(colliderSetting);
                    return;
                }
            }

            if (FallbackColliderSettingId > ColliderSettings.Length - 1)
            {
                SetColliderSettings(ColliderSettings[0]);
            }
            else
            {
                SetColliderSettings(ColliderSettings[FallbackColliderSettingId]);
            }
        }

        /// <summary>
        /// mSelectionCollider comes from GetComponent&lt;CapsuleCollider&gt; in Initialize, which
        /// is why it can be cast back to a capsule here.
        /// </summary>
        private void SetColliderSettings(ColliderSetting colliderSetting)
        {
            var collider = (CapsuleCollider) mSelectionCollider;
            collider.center = colliderSetting.Center;
            collider.radius = colliderSetting.Radius;
            collider.height = colliderSetting.Height;
            collider.direction = (int) colliderSetting.Direction;
        }
        
        /// <summary>
        /// The awareness labels map to visual states as follows: Unaware matches AwarenessPacified,
        /// Suspicious matches AwarenessUnaware, Combat matches AwarenessSuspicious and Panic matches
        /// AwarenessAlarmed. NotInCombat covers the first two, and NotInPanic adds
        /// AwarenessSuspicious. Any other state matches only Ignore.
        /// </summary>
        private bool SettingMatchesCurrentAwareness(ColliderAwareness awareness)
        {
            switch (awareness)
            {
                case ColliderAwareness.Ignore:
                    return true;
                case ColliderAwareness.Unaware:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessPacified)
                    {
                        return true;
                    }

                    break;
                case ColliderAwareness.Suspicious:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessUnaware)
                    {
                        return true;
                    }

                    break;
                case ColliderAwareness.Combat:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessSuspicious)
                    {
                        return true;
                    }

                    break;
                case ColliderAwareness.Panic:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessAlarmed)
                    {
                        return true;
                    }

                    break;
                case ColliderAwareness.NotInCombat:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessPacified || mCurrentVisualState == GameLogicIDs.States.AwarenessUnaware)
                    {
                        return true;
                    }

                    break;
                case ColliderAwareness.NotInPanic:
                    if (mCurrentVisualState == GameLogicIDs.States.AwarenessPacified || mCurrentVisualState == GameLogicIDs.States.AwarenessUnaware || mCurrentVisualState == GameLogicIDs.States.AwarenessSuspicious)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Completion callback of the Aiming tween. It marks the tween's half of the handshake and
        /// removes the aim target once aiming is off.
        /// </summary>
        private void AimingFinished()
        {
            mAimingIsFinished = true;
            FinishAiming();

            if (!mIsCurrentlyAiming)
            {
                RemoveAimTarget();
            }
        }

        /// <summary>
        /// True from AimingStanceFinished until AimingStanceEnded or EndAim.
        /// </summary>
        public bool ShouldShowAimLine()
        {
            return mShowAimLine;
        }

        /// <summary>
        /// Runs the stored aim callback only when both the tween and the stance event have
        /// completed. It then resets both flags for the next aim change.
        /// </summary>
        private void FinishAiming()
        {
            if (mAimingIsFinished && mAimingStanceIsFinished)
            {
                if (mAimingOnFinished != null)
                {
                    mAimingOnFinished();
                }
                mAimingOnFinished = null;
                mAimingIsFinished = false;
                mAimingStanceIsFinished = false;
            }
        }

        // Key1 = Value1, Key2 = Value2, Key3 = Value3 ...
        private static readonly Regex sAudioSwitchParser = new Regex(@"^(?<key>(\w|_)+)\s*=\s*(?<value>(\w|_)+)(,\s*(?<key>(\w|_)+)\s*=\s*(?<value>(\w|_)+)\s*)*$");

        /// <summary>
        /// Barks without a conversation are skipped. While barks are paused, the request is
        /// recorded in mEnabledIdleBarks (added and kept disabled, or removed) for ResumeIdleBarks
        /// to apply later; otherwise the component is toggled now.
        /// </summary>
        public void EnableIdleBarks(bool enable = true)
        {
            foreach (var barkOnIdle in GetComponentsInChildren<BarkOnIdle>(true))
            {
                if (string.IsNullOrEmpty(barkOnIdle.conversation))
                {
                    continue;
                }

                if (mIdleBarksPaused)
                {
                    if (mEnabledIdleBarks.Contains(barkOnIdle))
                    {
                        if (!enable)
                        {
                            mEnabledIdleBarks.Remove(barkOnIdle);
                        }
                    }
                    else if (enable)
                    {
                        mEnabledIdleBarks.Add(barkOnIdle);
                        barkOnIdle.enabled = false;
                    }
                }
                else
                {
                    barkOnIdle.enabled = enable;
                }
            }
        }

        /// <summary>
        /// Runs only when the entity has an IdleBarkComponent. Every child bark receives its
        /// dialogue id and is then enabled, or remembered and disabled if barks are paused.
        /// </summary>
        private void InitializeIdleBarkLogic(Entity entity)
        {
            if (entity.TryGetComponent(out IdleBarkComponent idleBarkComponent))
            {
                foreach (var barkOnIdle in GetComponentsInChildren<BarkOnIdle>(true))
                {
                    barkOnIdle.conversation = idleBarkComponent.DialogueId;
                    if (mIdleBarksPaused)
                    {
                        if (!mEnabledIdleBarks.Contains(barkOnIdle))
                        {
                            mEnabledIdleBarks.Add(barkOnIdle);
                            barkOnIdle.enabled = false;
                        }
                    }
                    else
                    {
                        barkOnIdle.enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Remembers every bark enabled now, merged with those already remembered (Union drops
        /// duplicates), disables them all and marks barks as paused. Repeated pauses therefore keep
        /// earlier entries.
        /// </summary>
        public override void PauseIdleBarks()
        {
            mEnabledIdleBarks = mEnabledIdleBarks.Union(GetComponentsInChildren<BarkOnIdle>(true)
                .Where(v => v.enabled))
                .ToList();
            
            foreach (var barkOnIdle in mEnabledIdleBarks)
            {
                barkOnIdle.enabled = false;
            }

            var speakTexts = GetComponentsInChildren<UnityBarkUIOnGUI>(true);
            
            mIdleBarksPaused = true;
        }

        /// <summary>
        /// Re-enables the remembered barks only when the Awareness float lies outside 0.9 to 1.1.
        /// It then forgets them and leaves the paused state in either case.
        /// </summary>
        public override void ResumeIdleBarks()
        {
            foreach (BarkOnIdle barkOnIdle in mEnabledIdleBarks)
            {
                var awareness = mAnimator.GetFloat(AnimatorParameters.Awareness.Name);
                var isInIdleAwareness = awareness > 0.9f && awareness < 1.1f;

                if (!isInIdleAwareness)
                {
                    barkOnIdle.enabled = true;
                }
            }
            mEnabledIdleBarks.Clear();

            mIdleBarksPaused = false;
        }

        /// <summary>
        /// Refreshes the cover flags through MoveIntoCover without turning, then returns the cover
        /// cell plus its view direction as the point to face. coverType is called twice and needs
        /// to return the same cover both times.
        /// </summary>
        private Vector3 GetTargetPosition(Vector3D sourcePosition, Func<ICoverType> coverType, bool shouldCrouch)
        {
            MoveIntoCover(coverType(), () => { }, setLookAtDirection: false, shouldCrouch: shouldCrouch);
            return (sourcePosition + coverType().ViewDirection.ToVector3D()).ToVector3();
        }

        /// <summary>
        /// Runs a side step now or, if one is executing, stores it as the single queued request,
        /// replacing any earlier one along with its callbacks. When a request runs, a needed turn
        /// fires the SideStep animation (ending any aim first) and finishes through
        /// SideStepFinished; with no turn it goes straight to AfterSidestepCallback.
        /// </summary>
        private void SideStep(
            Vector3 sourceCellWorldPosition,
            Func<Vector3> targetWorldPosition,
            Vector3? sideStepDirection,
            bool aimAtTarget,
            bool isSideStepping = true,
            bool forceNewSideStepping = false,
            Action onStart = null,
            Action onFinished = null)
        {
            if (mIsExecutingSideStepping)
            {
                mNextSideSteppingInfo = new SideSteppingData
                {
                    SideStepDirection = sideStepDirection,
                    SourcePosition = sourceCellWorldPosition,
                    TargetPosition = targetWorldPosition,
                    IsSideStepping = isSideStepping,
                    ForceNewSideStepping = forceNewSideStepping,
                    IsAiming = aimAtTarget,
                    OnFinished = onFinished,
                    OnStart = onStart
                };
                return;
            }
            // AnimationEvent replays a queued request through this path with the executing flag
            // already cleared, so the queue is emptied before the request runs.
            mNextSideSteppingInfo = null;

            if (onStart != null)
            {
                onStart();
            }

            // The parameters are reset before the angle is computed. A step without a direction
            // therefore keeps offsets at 0, and the calculation can raise PlayThrough from 1 to 2.
            Set(AnimatorParameters.SideStepAngle, 0.0f);
            Set(AnimatorParameters.SideStepDirectionX, 0.0f);
            Set(AnimatorParameters.SideStepDirectionZ, 0.0f);
            Set(AnimatorParameters.PlayThrough, 1);

            // targetWorldPosition is evaluated here, and AimAtTarget evaluates it again later.
            var hasAngle = StartSkillCalculateSidestepAngle(sourceCellWorldPosition, targetWorldPosition(), sideStepDirection, forceNewSideStepping);
            mCurrentSideSteppingInfo = new SideSteppingData
            {
                ForceNewSideStepping = forceNewSideStepping, 
                IsSideStepping = isSideStepping, 
                SourcePosition = sourceCellWorldPosition, 
                SideStepDirection = sideStepDirection, 
                TargetPosition = targetWorldPosition, 
                IsAiming = aimAtTarget, 
                OnFinished = onFinished, 
                OnStart = onStart
            };
            // Set before any callback below runs, so requests made from those callbacks are
            // queued.
            mIsExecutingSideStepping = true;

            if (hasAngle)
            {
                if (mIsCurrentlyAiming)
                {
                    EndAim(SideStepCallback);
                }
                else
                {
                    SideStepCallback();
                }
            }
            else
            {
                // With no turn, the aim is ended only if this step does not want to aim; otherwise
                // the step continues straight on.
                if (mIsCurrentlyAiming && mCurrentSideSteppingInfo.IsAiming == false)
                {
                    EndAim(AfterSidestepCallback);
                }
                else
                {
                    AfterSidestepCallback();
                }
            }
        }

        private SideStepDebug mSideStepDebug;
        private bool mIsSideStepping;
        private bool mIsOverwatch;

        private void SideStepCallback()
        {
            Trigger(AnimatorParameters.SideStep);
        }

        /// <summary>
        /// EndAim clears mIsCurrentlyAiming synchronously, so when this runs as EndAim's callback
        /// the first branch is taken.
        /// </summary>
        private void AfterSidestepCallback()
        {
            if (!mIsCurrentlyAiming)
            {
                AimAfterSideStep();
            }
            else
            {
                if (mCurrentSideSteppingInfo.OnFinished != null)
                {
                    mCurrentSideSteppingInfo.OnFinished();
                    mCurrentSideSteppingInfo.OnFinished = null;
                }
                mIsExecutingSideStepping = false;
            }
        }



        /// <summary>
        /// Handles the animation events that close side-step and aim transitions. Each path invokes
        /// OnFinished and then nulls it, so a step's callback runs once even though several events
        /// and callbacks can reach it. Any queued step is then started.
        /// </summary>
        protected override void AnimationEvent(string eventName)
        {
            if (eventName == "SideStepFinished")
            {
                if (mNextSideSteppingInfo != null)
                {
                    if (mCurrentSideSteppingInfo != null)
                    {
                        if (mCurrentSideSteppingInfo.OnFinished != null)
                        {
                            mCurrentSideSteppingInfo.OnFinished();
                            mCurrentSideSteppingInfo.OnFinished = null;
                        }
                    }
                    mIsExecutingSideStepping = false;
                    mCurrentSideSteppingInfo = null;

                    SideStep(mNextSideSteppingInfo.SourcePosition,
                        mNextSideSteppingInfo.TargetPosition,
                        mNextSideSteppingInfo.SideStepDirection,
                        mNextSideSteppingInfo.IsAiming,
                        mNextSideSteppingInfo.IsSideStepping,
                        mNextSideSteppingInfo.ForceNewSideStepping,
                        mNextSideSteppingInfo.OnStart,
                        mNextSideSteppingInfo.OnFinished);
                }
                else
                {
                    // With no queued step, aims at the target if the step asked for it, and
                    // otherwise finishes.
                    AimAfterSideStep();
                }
            }

            // Aim-in has completed. The aim line shows, the aim handshake may complete, and the
            // current step ends here.
            if (eventName == "AimingStanceFinished")
            {
                mAimingStanceIsFinished = true;
                mShowAimLine = true;
                FinishAiming();

                if (mCurrentSideSteppingInfo != null)
                {
                    if (mCurrentSideSteppingInfo.OnFinished != null)
                    {
                        mCurrentSideSteppingInfo.OnFinished();
                        mCurrentSideSteppingInfo.OnFinished = null;
                    }
                }
                mIsExecutingSideStepping = false;

                if (mNextSideSteppingInfo != null)
                {
                    mCurrentSideSteppingInfo = null;
                    SideStep(mNextSideSteppingInfo.SourcePosition,
                        mNextSideSteppingInfo.TargetPosition,
                        mNextSideSteppingInfo.SideStepDirection,
                        mNextSideSteppingInfo.IsAiming,
                        mNextSideSteppingInfo.IsSideStepping,
                        mNextSideSteppingInfo.ForceNewSideStepping,
                        mNextSideSteppingInfo.OnStart,
                        mNextSideSteppingInfo.OnFinished);
                }
            }

            // Aim-out has completed. The current step is closed only if one is still executing.
            if (eventName == "AimingStanceEnded")
            {
                mAimingStanceIsFinished = true;
                mShowAimLine = false;
                FinishAiming();

                if (mIsExecutingSideStepping)
                {
                    if (mCurrentSideSteppingInfo != null)
                    {
                        if (mCurrentSideSteppingInfo.OnFinished != null)
                        {
                            mCurrentSideSteppingInfo.OnFinished();
                            mCurrentSideSteppingInfo.OnFinished = null;
                        }
                    }
                    mIsExecutingSideStepping = false;
                }

                if (mNextSideSteppingInfo != null)
                {
                    mCurrentSideSteppingInfo = null;
                    SideStep(mNextSideSteppingInfo.SourcePosition,
                        mNextSideSteppingInfo.TargetPosition,
                        mNextSideSteppingInfo.SideStepDirection,
                        mNextSideSteppingInfo.IsAiming,
                        mNextSideSteppingInfo.IsSideStepping,
                        mNextSideSteppingInfo.ForceNewSideStepping,
                        mNextSideSteppingInfo.OnStart,
                        mNextSideSteppingInfo.OnFinished);
                }
            }
        }

        /// <summary>
        /// Continues after a side step. It aims when the running request is a side step with
        /// aiming, which leaves the step open until AimingStanceFinished. Otherwise it finishes the
        /// step and resets the aiming position to zero, meaning no explicit aim point.
        /// </summary>
        private void AimAfterSideStep()
        {
            if (mCurrentSideSteppingInfo != null && mCurrentSideSteppingInfo.IsSideStepping && mCurrentSideSteppingInfo.IsAiming)
            {
                AimAtTarget();
            }
            else
            {
                if (mCurrentSideSteppingInfo != null)
                {
                    if (mCurrentSideSteppingInfo.OnFinished != null)
                    {
                        mCurrentSideSteppingInfo.OnFinished();
                        mCurrentSideSteppingInfo.OnFinished = null;
                    }
                }
                mIsExecutingSideStepping = false;
                SetAimingPosition(Vector3.zero);
            }
        }

        /// <summary>
        /// Vector3.zero means no explicit point; AimAtTarget then aims at the step's target
        /// instead.
        /// </summary>
        public override void SetAimingPosition(Vector3 position)
        {
            mAimingPosition = position;
            if (mAimTarget)
            {
                mAimTarget.transform.position = position;
            }
        }

        /// <summary>
        /// Needs mCurrentSideSteppingInfo to be set, because its source is always read and its
        /// target is used when no aiming position is set. The aim point sits 0.8 units above the
        /// target. In overwatch, a point within 1.1 in x and z of the source moves 3 units further
        /// out at source height: source (0,0,0) and point (1,0.8,0) give about (3.34,0,0).
        /// </summary>
        public override void AimAtTarget(bool setAiming = true)
        {
            if (setAiming)
            {
                SetAiming(true, () => { });
            }

            var aimIk = transform.GetComponent<AimIK>();
            if (mAimTarget == null)
            {
                // Unity's == treats a destroyed object as null, so a target that has since been
                // destroyed is created again here.
                mAimTarget = new GameObject("_AimTarget");
            }

            if (mAimingPosition != Vector3.zero)
            {
                mAimTarget.transform.position = mAimingPosition;
            }
            else
            {
                mAimTarget.transform.position = mCurrentSideSteppingInfo.TargetPosition() + new Vector3(0, 0.8f, 0);
            }

            if (Math.Abs(mAimTarget.transform.position.x - mCurrentSideSteppingInfo.SourcePosition.x) < 1.1
                && Math.Abs(mAimTarget.transform.position.z - mCurrentSideSteppingInfo.SourcePosition.z) < 1.1
                && mIsOverwatch)
            {
                var direction = mAimTarget.transform.position - mCurrentSideSteppingInfo.SourcePosition;
                direction = direction.normalized;

                const float multiplier = 3.0f;
                direction *= multiplier;
                var newPosition = mAimTarget.transform.position + direction;
                newPosition.y = mCurrentSideSteppingInfo.SourcePosition.y;
                mAimTarget.transform.position = newPosition;
            }
            // Overwatch adjustment applies to a single aim only.
            mIsOverwatch = false;

            // AimIK aims the right-hand anchor at the aim target, and the look IK is pointed at
            // the same object.
            aimIk.solver.target = mAimTarget.transform;
            aimIk.solver.transform = Anchors.Get("handR");

            transform.GetComponent<UpdateFinalIKComponents>().StartAiming();

            var lookIkManager = transform.GetComponentInChildren<LookIkManager>();
            if (lookIkManager != null)
            {
                lookIkManager.OverrideTransform(mAimTarget.transform, 0f);
            }
        }

        /// <summary>
        /// Clears the skill animation id and starts aiming off; the callback runs once the aim-off
        /// handshake completes. It also zeroes the AimIK weight, destroys the IK target object and
        /// removes the look override.
        /// </summary>
        private void EndAim(Action callback = null)
        {
            Set(AnimatorParameters.SkillAnimationID, 0);
            SetAiming(false, callback ?? (() => { }));

            var aimIk = transform.GetComponent<AimIK>();
            aimIk.solver.IKPositionWeight = 0f;
            if (aimIk.solver.target != null)
            {
                // Destroy takes effect at the end of the frame, while the solver reference is
                // cleared right away.
                Destroy(aimIk.solver.target.gameObject);
            }
            aimIk.solver.target = null;
            aimIk.solver.transform = null;

            transform.GetComponent<UpdateFinalIKComponents>().EndAiming();

            var lookIkManager = transform.GetComponentInChildren<LookIkManager>();
            if (lookIkManager != null)
            {
                lookIkManager.RemoveOverride();
            }

            mShowAimLine = false;
        }

        /// <summary>
        /// First looks for a row matching both the locomotion type and the current visual state,
        /// then for a row of that type with VisualStateId 0. Null parameters or no matching row
        /// give null.
        /// </summary>
        private LocomotionSpeed GetLocomotionSpeed(ILocomotionParameters locomotionParameters)
        {
            if (locomotionParameters != null)
            {
                var parametersId = locomotionParameters.Id;
                var stateId = mCurrentVisualState;
                foreach (var speed in LocomotionSpeeds)
                {
                    if (speed.LocomotionType == parametersId && speed.VisualStateId == stateId)
                    {
                        return speed;
                    }
                }

                foreach (var speed in LocomotionSpeeds)
                {
                    if (speed.VisualStateId == 0
                        && speed.LocomotionType == parametersId)
                    {
                        return speed;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Defaults to 1 when no LocomotionSpeed row applies.
        /// </summary>
        public float GetCurrentMovementSpeed(ILocomotionParameters locomotionParameters)
        {
            var currentMovementSpeedResult = GetLocomotionSpeed(locomotionParameters);
            if (currentMovementSpeedResult != null)
            {
                return currentMovementSpeedResult.Speed;
            }

            return 1;
        }

        public float GetCurrentMovementSpeedWithoutLocomotionParameters()
        {
            return GetCurrentMovementSpeed(mLocomotionParameters);
        }

        /// <summary>
        /// Writes an Animator float, tweening it when allowed and the parameter has settings;
        /// customFadeTime replaces the computed duration. Without tweening, the value is written
        /// now and finished runs synchronously. With tweening, finished runs later from OnUpdate.
        /// </summary>
        internal void Set(
            AnimatorParameterFloat parameter,
            float to,
            Action finished = null,
            float? customFadeTime = null,
            bool allowTweening = true)
        {
            AnimatorParameterSettings animatorParameterSettings;
            if (allowTweening && mAnimatorParameterSettings.TryGetValue(parameter.Name, out animatorParameterSettings))
            {
                var from = mAnimator.GetFloat(parameter.Name);

                float transitionTime;
                if (customFadeTime == null)
                {
                    // Duration scales with the share of the range being crossed. Example: 0 to 1
                    // on a range with Min 0 and Max 2 and a TransitionTime of 0.5 gives 1 / 2 ×
                    // 0.5 = 0.25 seconds.
                    transitionTime = Mathf.Abs(to - from) / Mathf.Abs(animatorParameterSettings.Max - animatorParameterSettings.Min) * animatorParameterSettings.TransitionTime;
                }
                else
                {
                    transitionTime = customFadeTime.Value;
                }

                // A zero duration gives an infinite scale, so the tween completes on the first
                // update with a positive delta time.
                var transitionScale = 1.0f / transitionTime;

                // Each tween starts from the animator's current value, so a replaced tween
                // continues from wherever it had got to.
                mRunningAnimations[parameter.Name] = new AnimatorParameterAnimation
                {
                    From = from,
                    To = to,
                    TimeScale = transitionScale,
                    Elapsed = 0,
                    Finished = finished
                };
            }
            else
            {
                mAnimator.SetFloat(parameter.Name, to);
                if (finished != null)
                {
                    finished.Invoke();
                }
            }
        }

        /// <summary>
        /// Per-frame driver: it advances the path, updates fading, keeps pickability equal to
        /// visibility and steps every tween. With TimeScale 4 and 0.1-second frames, progress goes
        /// 0.4, 0.8 and then 1.2, at which point the value snaps to To.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();

            mMovementController.Update();
            mCharacterFader.UpdateVisibility();
            SetPickable(Visible);

            foreach (var animation in mRunningAnimations)
            {
                var parameterName = animation.Key;
                var parameterAnimation = animation.Value;

                // Time.deltaTime follows Unity's time scale, so tweens slow down and speed up with
                // it.
                var newTransition = parameterAnimation.Elapsed + Time.deltaTime * parameterAnimation.TimeScale;
                if (newTransition >= 1.0f)
                {
                    mAnimator.SetFloat(parameterName, parameterAnimation.To);
                    mFinishedAnimations.Add(parameterName, animation.Value.Finished);
                }
                else
                {
                    var newValue = Mathf.Lerp(parameterAnimation.From, parameterAnimation.To, newTransition);
                    mAnimator.SetFloat(parameterName, newValue);
                    parameterAnimation.Elapsed = newTransition;
                }
            }

            // Removal happens after enumeration because a dictionary cannot change while it is
            // being iterated. It also happens before the callbacks run, so a callback that starts
            // a new tween on the same parameter keeps that tween.
            foreach (var r in mFinishedAnimations)
            {
                mRunningAnimations.Remove(r.Key);
            }
            foreach (var r in mFinishedAnimations)
            {
                var finished = r.Value;
                if (finished != null)
                {
                    finished();
                }
            }
            mFinishedAnimations.Clear();
        }

        /// <summary>
        /// Draws the vectors from the last successful side-step angle calculation. Nothing is drawn
        /// after an early return.
        /// </summary>
        private void DrawSideStepDebug()
        {
            if (mSideStepDebug == null)
            {
                return;
            }

            DebugUtilities.DrawArrow(mSideStepDebug.StartPosition, mSideStepDebug.SideStepPosition, Color.blue);
            DebugUtilities.DrawArrow(mSideStepDebug.StartPosition, mSideStepDebug.StartPosition + mSideStepDebug.StartLookAtVector * 2, Color.green);
            DebugUtilities.DrawArrow(mSideStepDebug.SideStepPosition, mSideStepDebug.SideStepPosition + mSideStepDebug.TargetLookAtVector * 2, Color.red);
            DebugUtilities.DrawArrow(mSideStepDebug.SourceEyePosition, mSideStepDebug.LookAtPosition, Color.yellow);
        }

        #region - Low Level Interface -

        /// <summary>
        /// Convert.ToInt32 turns an enum value into its number for the animator integer.
        /// </summary>
        private void Set<T>(AnimatorParameterEnum<T> parameter, T value)
        {
            var converted = Convert.ToInt32(value);
            mAnimator.SetInteger(parameter.Name, converted);
        }

        private void Set(AnimatorParameterBool parameter, bool value)
        {
            mAnimator.SetBool(parameter.Name, value);
        }

        private void Trigger(AnimatorParameterTrigger trigger)
        {
            mAnimator.ResetTrigger(trigger.Name);
            mAnimator.SetTrigger(trigger.Name);
        }

        #endregion

        /// <summary>
        /// Snaps to the target through WorldPosition before running the caller's callback, so the
        /// callback sees the final position.
        /// </summary>
        private Action FinishedSpecialAnimationCallback(Vector3 target, Action callback)
        {
            return () =>
                   {
                       WorldPosition = target;
                       callback();
                   };
        }

        #region - Animation Hooks -

        /// <summary>
        /// Spawns a footstep sound-range visualization when enabled. The radius is 5 for a Jump
        /// event and 3 otherwise for the three listed body types, and 0 for any other body type.
        /// Left and Right events are placed at the foot anchors, and all others at WorldPosition.
        /// </summary>
        public override void PublishFootStepEvent(string eventName)
        {
            if (!ShowStepSoundVisualization)
            {
                return;
            }

            var radius = 0;
            switch (CharacterBodyType)
            {
                case GameLogicIDs.BodyTypes.Male:
                    radius = eventName == "Jump" ? 5 : 3;
                    break;
                case GameLogicIDs.BodyTypes.Female:
                    radius = eventName == "Jump" ? 5 : 3;
                    break;
                case GameLogicIDs.BodyTypes.MaleHeavy:
                    radius = eventName == "Jump" ? 5 : 3;
                    break;
            }

            var footStepPosition = WorldPosition;
            if (eventName == "Left")
            {
                footStepPosition = Anchors.Get("footL").position;
            }
            if (eventName == "Right")
            {
                footStepPosition = Anchors.Get("footR").position;
            }

            // The prefab was loaded in Initialize. The instance is positioned before its component
            // is configured.
            var footStepObj = Instantiate(mStepSoundVisualizationPrefab);
            footStepObj.transform.position = footStepPosition;

            var footStepVisualization = footStepObj.GetComponent<FootStepVisualization>();
            if (footStepVisualization == null)
            {
                return;
            }

            footStepVisualization.Radius = radius;
            footStepVisualization.SoundPosition = footStepPosition;
            footStepVisualization.Execute();
        }

        /// <summary>
        /// Parses text such as A = B, C = D and sends every pair as one parameter list. Keys and
        /// values line up by index because the pattern always captures them together. Text that
        /// does not match logs an error, and nothing happens without an audio manager.
        /// </summary>
        public override void SetAudioSwitches(string switches)
        {
            if (mAudioManager != null)
            {
                var match = sAudioSwitchParser.Match(switches);
                if (match.Success)
                {
                    var keys = match.Groups["key"].Captures;
                    var values = match.Groups["value"].Captures;
                    var count = keys.Count;

                    var switchParameters = new AudioParameterList();

                    for (int i = 0; i < count; i++)
                    {
                        var key = keys[i].Value;
                        var value = values[i].Value;
                        switchParameters.Add(key, value);
                    }

                    mAudioManager.SetGameobject(GameObject, switchParameters);
                }
                else
                {
                    Logger.Default.Error($"{nameof (CharacterController)}.{nameof (SetAudioSwitches)}(): Couldn't parse {switches}");
                }
            }
        }

        public void SetAudioSwitch<T>(AudioGameobjectParameter<T> parameter, T value)
        {
            if (mAudioManager != null)
            {
                mAudioManager.SetGameobject(GameObject, parameter, value);
            }
        }

        #endregion
        
        private void Set(AnimatorParameterInt parameter, int value)
        {
            mAnimator.SetInteger(parameter.Name, value);
        }

        /// <summary>
        /// Faces along the normalized direction from the current transform position to the target,
        /// including any height difference.
        /// </summary>
        private void LookInTargetDirection(Vector3 targetPosition)
        {
            var direction = (targetPosition - transform.position).normalized;
            ForwardDirection = direction;
        }

        /// <summary>
        /// Crouches only when crouching is allowed, the stored properties have a straight-direction
        /// link with cover or concealment, the Awareness float lies between 0.9 and 1.1 and the
        /// Carry float is below 0.5. The 0.9 to 1.1 band brackets the 1.0 written for
        /// AwarenessSuspicious. The crouch float fades over 0.25 seconds, but the collider is
        /// re-matched at once.
        /// </summary>
        private void UpdateCrouched()
        {
            var hasCoverPosition = mPositionProperties.HasAny((dir, link) => dir.IsStraight() && (link.CoverType == CellCoverType.Cover || link.ConcealmentType == CellConcealmentType.Concealment));
            var isNotCarry = mAnimator.GetFloat(AnimatorParameters.Carry.Name) < 0.5f;
            var awareness = mAnimator.GetFloat(AnimatorParameters.Awareness.Name);
            var isInIdleAwareness = awareness > 0.9f && awareness < 1.1f;

            mCurrentlyCrouched = IsAllowedToCrouch && hasCoverPosition && isInIdleAwareness && isNotCarry ? 1 : 0;
            Set(AnimatorParameters.Crouched, mCurrentlyCrouched, customFadeTime: DEFAULT_FADE_DURATION);

            UpdateCollider();
        }

        #region - Position -

        /// <summary>
        /// Goes through the WorldPosition setter, so the point is snapped to walkable ground.
        /// </summary>
        public void SetPosition(IntVector2D gridPosition, Vector3 worldPosition)
        {
            WorldPosition = worldPosition;
        }

        #endregion

        #region - Non-Interface -

        /// <summary>
        /// Caches components and builds helpers in dependency order: anchors before the fader that
        /// uses them, the capsule before EnableRagdoll, and the animator before its state
        /// behaviours. Only bool writes and layer weights happen here, so the tween settings that
        /// Awake builds afterwards are not needed yet.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            Anchors = new AnchorController(gameObject);

            mAnimator = GetComponent<Animator>();
            mCharacterFader = new CharacterControllerVisibilityFader(Components, Anchors, false, true, DEFAULT_FADE_DURATION);
            mCharacterFader.MaterialsChanged += Outline.MaterialsChanged;
            mSelectionCollider = GetComponent<CapsuleCollider>();

            mStateBehaviours = mAnimator.GetBehaviours<StateMachineBehaviour>();

            mMovementController = new MoveTransform(this);
            EnableRagdoll(false);

            // IsHeavy is fixed from the inspector body type once, at initialization.
            Set(AnimatorParameters.IsHeavy, CharacterBodyType == GameLogicIDs.BodyTypes.MaleHeavy);

            SetUnarmedOverrideLayer(true);
            // The as cast leaves null when the asset is missing or is not a GameObject.
            mStepSoundVisualizationPrefab = Resources.Load(STEP_SOUND_VISUALIZATION_PREFAB_PATH) as GameObject;
        }

        /// <summary>
        /// With ragdoll off, the selection collider is on, every other collider is off and the
        /// rigidbodies are kinematic; ragdoll on reverses all three.
        /// </summary>
        private void EnableRagdoll(bool ragdoll)
        {
            mSelectionCollider.enabled = !ragdoll;

            foreach (var collider in Components.Colliders)
            {
                if (collider != mSelectionCollider)
                {
                    collider.enabled = ragdoll;
                }
            }

            foreach (var rigidbody in Components.Rigidbodies)
            {
                rigidbody.isKinematic = !ragdoll;
            }
        }

        /// <summary>
        /// Runs Initialize first, then builds the tween settings and caches the Recoil component
        /// that UpdateRecoilSettings uses.
        /// </summary>
        private void Awake()
        {
            Initialize();
            Anchors.Update();

            // ToDictionary throws if two settings with a positive TransitionTime share a
            // ParameterName.
            mAnimatorParameterSettings = AnimatorParameterSettings.Where(s => s.TransitionTime > 0.0f).ToDictionary(s => s.ParameterName, s => s);

            mRecoilComponent = GetComponent<Recoil>();
        }

        /// <summary>
        /// Default fader duration, restored after movement, and also the crouch fade time.
        /// </summary>
        private const float DEFAULT_FADE_DURATION = 0.25f;
        /// <summary>
        /// Distance from the cell centre to the side-step position along the given direction.
        /// </summary>
        private const float AXIS_OFFSET = 0.4f;
        internal const float SPEED_MINIMUM_VALUE = 0.05f;
        private const string STEP_SOUND_VISUALIZATION_PREFAB_PATH = "Prefabs/Map/FootStepVisualizer";

        /// <summary>
        /// Computes the turn for a side step and writes SideStepAngle and the offsets. It returns
        /// false when no animated step is needed, leaving those parameters as SideStep reset them.
        /// A facing within a dot of 0.93 (about 21.6 degrees) with no offset counts as no turn.
        /// </summary>
        private bool StartSkillCalculateSidestepAngle(Vector3 sourceCellCenterWorldPosition, Vector3 targetWorldPosition, Vector3? sideStepDirection, bool forceNewSideStepping)
        {
            mSideStepDebug = null;
            var angle = 0f;

            var lookVector = transform.forward;
            // The cross product of up and forward is the character's right vector: forward (0,0,1)
            // gives (1,0,0).
            var rightVector = Vector3.Cross(Vector3.up, lookVector);
            var vectorTowardsTarget = (targetWorldPosition - WorldPosition).ToXZ();

            // The target is almost on the character, so there is no direction to face.
            if (vectorTowardsTarget.magnitude < 0.01f)
            {
                return false;
            }
            

            var newLookVector = vectorTowardsTarget.normalized;

            // The sign of the dot with the right vector picks the turn side: positive turns right,
            // negative turns left. Mathf.Sign(0) returns 1.
            var angleSignFloat = Mathf.Sign(Mathf.Clamp(Vector3.Dot(rightVector, newLookVector), -1f, 1f));
            // Clamped so that Acos stays defined despite rounding.
            var inRange = Mathf.Clamp(Vector3.Dot(lookVector, newLookVector), -1f, 1f);

            var sidestepPosition = sourceCellCenterWorldPosition.ToXZ();

            var blendAngleTurnAround = false;

            // The step position lies AXIS_OFFSET (0.4 units) from the cell centre for a unit
            // direction. An offset shorter than 0.1 is treated as no movement, and the new facing
            // is measured from the step position.
            if (sideStepDirection.HasValue)
            {
                var multipliedSidestepDirection = sideStepDirection.Value * AXIS_OFFSET;
                sidestepPosition += multipliedSidestepDirection;
                Vector3 offset;
                if ((sidestepPosition - WorldPosition.ToXZ()).magnitude < 0.1f)
                {
                    offset = Vector3.zero;
                }
                else
                {
                    offset = (sidestepPosition.ToXZ() - WorldPosition.ToXZ()) + new Vector3(0.0f, multipliedSidestepDirection.y, 0.0f); 
                }

                newLookVector = (targetWorldPosition - sidestepPosition).ToXZ().normalized;
                angleSignFloat = Mathf.Sign(Mathf.Clamp(Vector3.Dot(rightVector, newLookVector), -1f, 1f));
                inRange = Mathf.Clamp(Vector3.Dot(lookVector, newLookVector), -1f, 1f);
                inRange = (float)Math.Round(inRange, 3);
                // This prevents a wrong rotation on the player in case the Anchor is almost on the position of the player and the offset direction changes
                if (offset.magnitude > 0.79f)
                {
                    // For an offset longer than 0.79, PlayThrough 2 is written straight to the
                    // animator and the offset is halved, as is the angle later. An offset of 1.0
                    // becomes 0.5, and a 90-degree turn becomes 45.
                    mAnimator.SetInteger(AnimatorParameters.PlayThrough.Name, 2);
                    offset /= 2f;
                    blendAngleTurnAround = true;
                }

                // The facing already matches and the character need not move, so no animated step
                // is needed.
                if (inRange > 0.93f && offset.magnitude < 0.01f)
                {
                    return false;
                }

                Set(AnimatorParameters.SideStepDirectionX, offset.x);
                Set(AnimatorParameters.SideStepDirectionZ, offset.z);
            }
            else if (inRange > 0.93f)
            {
                return false;
            }

            // Example: a dot of 0.5 with the target on the left gives acos(0.5) = 60 degrees times
            // -1, so -60.
            angle = Mathf.Acos(inRange) * Mathf.Rad2Deg * angleSignFloat;

            if (blendAngleTurnAround)
            {
                angle /= 2;
            }

            Set(AnimatorParameters.SideStepAngle, angle);
            
            // Kept for DrawSideStepDebug and cleared at the start of every calculation.
            mSideStepDebug = new SideStepDebug
            {
                StartLookAtVector = lookVector,
                TargetLookAtVector = newLookVector,
                StartPosition = WorldPosition,
                SideStepPosition = sidestepPosition.ToXZ() + new Vector3(0f, WorldPosition.y, 0f),
                SourceEyePosition = sidestepPosition.ToXZ() + new Vector3(0f, sourceCellCenterWorldPosition.y, 0f),
                LookAtPosition = targetWorldPosition
            };
            return true;
        }
        #endregion

        #region Animation Callbacks

        /// <summary>
        /// Animation callback that runs and clears the start-action callback once, warning when
        /// none is waiting.
        /// </summary>
        [ReSharper.UsedImplicitly]
        public void StartActionEnded()
        {
            if (mStartActionFinishedCallback != null)
            {
                mStartActionFinishedCallback();
                mStartActionFinishedCallback = null;
            }
            else
            {
                Logger.Default.Warning($"{nameof (StartActionEnded)} called without a finished callback!");
            }
        }

        /// <summary>
        /// End of a skill animation. It restores the visibility held since StartSkill, then runs
        /// the waiting EndSkill callback or records that the end came first.
        /// </summary>
        [ReSharper.UsedImplicitly]
        public void EndActionEnded()
        {
            if (mShouldPerformSkillVisible)
            {
                Visible = mStoredVisibility;
                mShouldPerformSkillVisible = false;
            }

            if (mEndActionFinishedCallback != null)
            {
                mEndActionFinishedCallback();
                mEndActionFinishedCallback = null;
            }
            else
            {
                mEndActionFinishedCallbackAlreadyExecuted = true;
            }
        }

        #endregion
        
        private void SetLayerWeight(AnimatorLayer layerName, float weight)
        {
            AnimatorController.ApplyChange(new AnimatorLayerWeightChange(layerName, weight));
        }

        /// <summary>
        /// StanceCombat uses RecoilSettings and every other stance uses ProneRecoilSettings. The
        /// first entry with the current id is copied onto the Recoil component cached in Awake. A
        /// missing component or id logs an error and leaves the Recoil values unchanged.
        /// </summary>
        private void UpdateRecoilSettings()
        {
            RecoilSettingsBehaviour settingsToUse = RecoilSettings;
            switch (mCurrentStance)
            {
                case GameLogicIDs.States.StanceCombat:
                    break;
                default:
                    settingsToUse = ProneRecoilSettings;
                    break;
            }
            
            if (mRecoilComponent == null)
            {
                Logger.Default.Error($"{nameof(CharacterController)}, {nameof(UpdateRecoilSettings)}: No recoil component found on {gameObject}!", gameObject);
                return;
            }

            var settingToUse = settingsToUse.RecoilSettings.FirstOrDefault(s => s.RecoilSettingId == mCurrentRecoilSettingsId);

            if (settingToUse == null)
            {
                Logger.Default.Error($"{nameof(CharacterController)}, {nameof(UpdateRecoilSettings)}: {gameObject} - Recoil setting ({mCurrentRecoilSettingsId}) not found!");
                return;
            }

            mRecoilComponent.recoilWeight = settingToUse.RecoilWeight;
            mRecoilComponent.magnitudeRandom = settingToUse.MagnitudeRandom;
            mRecoilComponent.rotationRandom = settingToUse.RotationRandom;
            mRecoilComponent.handRotationOffset = settingToUse.HandRotationOffset;
            mRecoilComponent.blendTime = settingToUse.BlendTime;
            mRecoilComponent.offsets = settingToUse.Offsets;
        }
    }
}
