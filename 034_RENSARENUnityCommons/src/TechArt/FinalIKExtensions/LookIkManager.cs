/*
 * Drives a LookAtIK solver through a queue of look behaviours. Each frame, Update takes the next
 * queued behaviour, asks it for a desired state, turns the pivot child toward that rotation at a
 * capped speed, waits out the linger time, and then either finishes the behaviour or polls it
 * again. The solver's default target sits under that pivot, so rotating the pivot moves the look
 * point. The solver weight moves toward 1 while work is pending or an override is active, and
 * toward 0 otherwise, while the pivot eases back to identity. Set replaces pending work, Queue
 * appends, and Reset cancels.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RootMotion.FinalIK;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions.LookBehaviours;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class LookIkManager : MonoBehaviour
    {
        [Serializable]
        public class StanceHeight
        {
            public Vector3 Offset;
            public Stance Stance;
        }

        [UsedImplicitly]
        public enum Stance
        {
            Unaware = 0,
            Standing = 1,
            Kneeling = 2,
            Proned = 3
        }

        /// <summary>
        /// Pending behaviours with their completion callbacks; Update dequeues one only when no
        /// behaviour is current.
        /// </summary>
        private readonly Queue<QueuedBehaviour> mQueuedBehaviours = new Queue<QueuedBehaviour>();

        private Animator mAnimator;

        /// <summary>
        /// Callback of the current behaviour; it is invoked at most once and then nulled.
        /// </summary>
        private Action mCallback;

        private LookIkBehaviour mCurrentBehaviour;

        private StanceHeight mDesiredOffset;

        /// <summary>
        /// Null means the current behaviour still has to be asked for its state, which makes Update
        /// call GetDesiredState.
        /// </summary>
        private LookIkBehaviour.State? mDesiredState;

        private bool mIsOverriden;

        /// <summary>
        /// Pivot rotation at the moment the last returning behaviour finished; the blend-out lerps
        /// from here to identity.
        /// </summary>
        private Quaternion mLastLookAt = Quaternion.identity;

        private float mLingerTime;

        private LookAtIK mLookIk;

        private Transform mRotate;

        private Stance mStance;

        [UsedImplicitly]
        public float LookChangeSpeed;

        [UsedImplicitly]
        public List<StanceHeight> Offsets = new List<StanceHeight>();

        [UsedImplicitly]
        public float OffsetChangeSpeed;

        [UsedImplicitly]
        public float WeightChangeSpeed = .25f;

        public IEnumerable<QueuedBehaviour> QueuedBehaviours => mQueuedBehaviours;

        public LookIkBehaviour CurrentBehaviour => mCurrentBehaviour;

        private void Start()
        {
            // Expects a pivot as the first child, whose own first child becomes the default look
            // target.
            mRotate = transform.GetChild(0);
            mLookIk = GetComponentInParent<LookAtIK>();

            if (mLookIk == null)
            {
                Debug.LogWarning($"{nameof(LookIkManager)}: could not find {nameof(LookAtIK)} component.", gameObject);

                // Disabling stops Update, so neither the weight nor the pivot is driven
                // afterwards.
                enabled = false;
            }

            mAnimator = GetComponentInParent<Animator>();

            // assign default look target
            SetDefaultTarget();

            // start Unaware
            SetStance(Stance.Unaware);
        }

        private void SetDefaultTarget()
        {
            mLookIk.solver.target = mRotate.GetChild(0);
        }

        private void Update()
        {
            if (mCurrentBehaviour != null || mQueuedBehaviours.Count > 0)
            {
                if (mAnimator != null)
                {
                    // Any pending or running look is cancelled while animator layer 0 is in a
                    // state not tagged Idle; this repeats every frame the condition holds.
                    if (!mAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Idle"))
                    {
                        Reset();
                    }
                }
            }


            // get next behaviour from queue
            if (mCurrentBehaviour == null && mQueuedBehaviours.Count > 0)
            {
                var next = mQueuedBehaviours.Dequeue();

                // Behaviours flagged NeedsInstantiation are copied so that per-run state stays off
                // the shared asset; ResetCurrentBehaviour destroys that copy.
                mCurrentBehaviour = PrepareBehaviour(next.Behaviour);

                mCallback = next.Callback;
            }

            // only get values of current behaviour
            if (mCurrentBehaviour != null && mDesiredState == null)
            {
                mDesiredState = mCurrentBehaviour.GetDesiredState();

                if (mDesiredState.Value.StartLookAt != null)
                {
                    // An optional start rotation snaps the pivot at once, before the eased turn
                    // begins.
                    mRotate.localRotation = Quaternion.Euler(mDesiredState.Value.StartLookAt.Value);
                }

                mLingerTime = 0f;
            }

            // maximum look speed is all that matters, the weights of the upper bone groups are used for blending
            var speed = LookChangeSpeed * Time.deltaTime;

            // execute behaviour
            if (mDesiredState != null)
            {
                var behaviour = mDesiredState.Value;

                var actualLookAt = mRotate.localRotation;
                var lookAt = Quaternion.Euler(behaviour.LookAt);

                if (actualLookAt != lookAt)
                {
                    // RotateTowards moves at most speed degrees, e.g. LookChangeSpeed 90 at 60 fps
                    // gives 1.5 degrees per frame; Unity's approximate quaternion equality lets
                    // the else branch take over once the target is reached.
                    mRotate.localRotation = Quaternion.RotateTowards(actualLookAt, lookAt, speed);
                }
                else
                {
                    mLingerTime += Time.deltaTime;

                    // Linger time counts only after the pivot has arrived, so LingerTime 2 holds
                    // the pose for about two seconds.
                    if (mLingerTime >= behaviour.LingerTime)
                    {
                        // behaviour is finished
                        if (behaviour.ReturnToDefault)
                        {
                            // Only a returning behaviour is cleared and has its callback fired;
                            // the pivot rotation is saved for the blend-out.
                            ResetCurrentBehaviour();

                            mLastLookAt = actualLookAt;

                            if (mCallback != null)
                            {
                                mCallback();
                                mCallback = null;
                            }
                        }

                        // A behaviour without ReturnToDefault stays current, and clearing
                        // mDesiredState makes the next frame fetch a new state from it, so it runs
                        // until Set or Reset replaces it.
                        mDesiredState = null;
                        mLingerTime = 0f;
                    }
                }
            }

            // determine if the ik should be enabled
            // by blending it out when no current behaviour exists 
            var useIk = mCurrentBehaviour != null || mQueuedBehaviours.Count > 0;
            // An override holds the target weight at 1 even when nothing is queued.
            var target = !useIk && !mIsOverriden ? 0 : 1;
            // MoveTowards caps the change per frame; with WeightChangeSpeed 0.25, a full fade from
            // 1 to 0 takes four seconds.
            var weight = Mathf.MoveTowards(mLookIk.solver.IKPositionWeight, target, WeightChangeSpeed * Time.deltaTime);

            mLookIk.solver.IKPositionWeight = weight;

            // The lerp parameter is 1 - weight: at weight 1 the pivot holds mLastLookAt, at 0.75
            // it is a quarter of the way to identity, and at 0 it reaches identity.
            if (!useIk)
            {
                // transition ending behaviour to default lookat
                mRotate.localRotation = Quaternion.Lerp(mLastLookAt, Quaternion.identity, 1f - weight);
            }
        }

        private void ResetCurrentBehaviour()
        {
            // Only instantiated copies are destroyed; shared assets that are used directly are
            // left alone.
            if (mCurrentBehaviour != null && mCurrentBehaviour.NeedsInstantiation)
            {
                Destroy(mCurrentBehaviour);
            }

            mCurrentBehaviour = null;
        }

        private static LookIkBehaviour PrepareBehaviour(LookIkBehaviour behaviour)
        {
            return behaviour.NeedsInstantiation ? Instantiate(behaviour) : behaviour;
        }

        /// <summary>
        /// Queued entries are dropped without invoking their callbacks, while the interrupted
        /// current behaviour's callback is invoked before the new entry is queued.
        /// </summary>
        public void Set(LookIkBehaviour behaviour, Action callback = null)
        {
            // empty queue
            mQueuedBehaviours.Clear();

            // reset current behaviour
            mCurrentBehaviour = null;

            if (mCallback != null)
            {
                mCallback();
                mCallback = null;
            }

            mDesiredState = null;
            mLingerTime = 0f;

            mQueuedBehaviours.Enqueue(new QueuedBehaviour(behaviour, callback));
        }

        /// <summary>
        /// Appends without disturbing the current behaviour; the new entry runs after all earlier
        /// entries finish.
        /// </summary>
        public void Queue(LookIkBehaviour behaviour, Action callback = null)
        {
            mQueuedBehaviours.Enqueue(new QueuedBehaviour(behaviour, callback));
        }

        /// <summary>
        /// The stance is always stored, but the desired offset changes only when Offsets has an
        /// entry for that stance; otherwise the previous offset stays.
        /// </summary>
        public void SetStance(Stance stance)
        {
            mStance = stance;

            var candidate = Offsets.Find(s => s.Stance == stance);

            if (candidate != null)
            {
                mDesiredOffset = candidate;
            }
        }

        /// <summary>
        /// While overridden, the solver looks at the given transform and Update holds the weight at
        /// 1; the pivot may still turn but no longer moves the solver's target.
        /// </summary>
        public void OverrideTransform(Transform overrideTransform, float bodyWeight = 0)
        {
            if (mLookIk == null || mLookIk.solver == null)
            {
                string errorDetails = mLookIk == null ? "mLookIk == null" : "mLookIk.solver == null";
                Debug.LogWarning($"{nameof(LookIkManager)}.{nameof(OverrideTransform)}: {errorDetails}", gameObject);
                return;
            }

            mLookIk.solver.target = overrideTransform;
            mLookIk.solver.bodyWeight = bodyWeight;
            mIsOverriden = true;
        }

        /// <summary>
        /// Restores the pivot's child as the target, so behaviours steer the look again; the weight
        /// then fades out if nothing is pending.
        /// </summary>
        public void RemoveOverride(float bodyWeight = 1)
        {
            if (mLookIk == null || mLookIk.solver == null)
            {
                string errorDetails = mLookIk == null ? "mLookIk == null" : "mLookIk.solver == null";
                Debug.LogWarning($"{nameof(LookIkManager)}.{nameof(RemoveOverride)}: {errorDetails}", gameObject);
                return;
            }

            SetDefaultTarget();
            mLookIk.solver.bodyWeight = bodyWeight;
            mIsOverriden = false;
        }

        /// <summary>
        /// Unlike Set, this discards the pending callback without invoking it.
        /// </summary>
        public void Reset()
        {
            ResetCurrentBehaviour();

            mQueuedBehaviours.Clear();

            mCallback = null;
            mDesiredState = null;
            mLingerTime = 0f;
        }

        /// <summary>
        /// Pairs a behaviour with the callback that is fired when the behaviour finishes with
        /// ReturnToDefault or is interrupted by Set.
        /// </summary>
        public struct QueuedBehaviour
        {
            public readonly LookIkBehaviour Behaviour;
            public readonly Action Callback;

            public QueuedBehaviour(LookIkBehaviour behaviour, Action callback)
            {
                Behaviour = behaviour;
                Callback = callback;
            }
        }
    }
}
