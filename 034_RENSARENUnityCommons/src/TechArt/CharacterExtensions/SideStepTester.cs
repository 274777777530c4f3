/*
 * Drives a side-step test for an animated character. Keys R, T and Z or on-screen buttons queue a
 * desired move and look position, and Execute turns them into animator parameters plus a SideStep
 * trigger. While a step runs, mIsMoving blocks new steps and later picks wait in the desired
 * fields. When the animation reports SideStepFinished, queued picks start the next step; otherwise
 * AimIK aims a right-hand anchor at the current look target, and EndAim removes that aim before
 * each new step.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using RootMotion.FinalIK;
using RENSAREN.Core.Compatibility;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using UnityEngine;
using Object = UnityEngine.Object;
using Parameters=Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace RENSAREN.UnityCommons.TechArt.CharacterExtensions
{
    public class SideStepTester : MonoBehaviour
    {
        public float MovementSpeed = 1f;
        public float RotationSpeed = 1f;
        /// <summary>
        /// Read only in OnEnable, where it becomes mMaxDistance = 2 × StepOffset (0.8 with the
        /// default), so a change takes effect only after the component is enabled again.
        /// </summary>
        public float StepOffset = 0.4f;
        /// <summary>
        /// Matched by substring: AimAtTarget takes the first transform on or under the look target
        /// whose name contains this text.
        /// </summary>
        public string TargetAnchorName = "anchor_body";
        public string AimTransformAnchorName = "aimTransform";

        /// <summary>
        /// Supplies the Animator and the transform used for distances and angles; AimIK,
        /// LookIkManager and the hand anchor are looked up on this component's own object.
        /// </summary>
        public GameObject Target;
        public TestPosition[] MoveToPositions;
        public TestPosition[] LookAtPositions;

        private const float BUTTON_SIZE = 50f;
        private const float OFFSET = 0.5f;

        /// <summary>
        /// Desired values are queued picks that are cleared once applied; the Target values below
        /// keep the last applied ones.
        /// </summary>
        private Vector3? mDesiredMoveToPosition;
        private Vector3? mDesiredLookPosition;
        /// <summary>
        /// True from the SideStep trigger until the SideStepFinished event; while it is set, both
        /// Set...Values methods refuse to apply anything.
        /// </summary>
        private bool mIsMoving;
        private Vector3? mTargetMoveToPosition;
        private Vector3? mTargetLookPosition;
        private Vector3? mTargetLookVector;
        private int mLatestIndex = -1;
        private Transform mTransform;
        private Animator mAnimator;
        private float mMaxDistance;
        /// <summary>
        /// True when the current move is split into two halves; SetLookAtValues reads it to halve
        /// the angle too.
        /// </summary>
        private bool mSplitValues;

        private bool mIsAiming;
        private GameObject mAimTarget;
        /// <summary>
        /// Starts at 1, so until a look target is picked AimAtTarget uses the second
        /// LookAtPositions entry.
        /// </summary>
        private int mCurrentLookAtIndex = 1;

        private void OnEnable()
        {
            mTransform = Target.transform;
            mAnimator = Target.GetComponent<Animator>();
            mMaxDistance = 2f * StepOffset;
        }

        private void Update()
        {
            // R picks both targets. mLatestIndex is read right after the LookAt pick, so the
            // stored index belongs to the look target.
            if (UnityEngine.Input.GetKeyUp(KeyCode.R))
            {
                mDesiredMoveToPosition = GetRandomTestPosition(MoveToPositions, "MoveTo");
                mDesiredLookPosition = GetRandomTestPosition(LookAtPositions, "LookAt");
                mCurrentLookAtIndex = mLatestIndex;

                if (!mIsMoving)
                {
                    Execute();
                }
            }

            // T replaces only the move target, and Z below replaces only the look target.
            if (UnityEngine.Input.GetKeyUp(KeyCode.T))
            {
                mDesiredMoveToPosition = GetRandomTestPosition(MoveToPositions, "MoveTo", mTargetMoveToPosition);

                if (!mIsMoving)
                {
                    Execute();
                }
            }

            if (UnityEngine.Input.GetKeyUp(KeyCode.Z))
            {
                mDesiredLookPosition = GetRandomTestPosition(LookAtPositions, "LookAt", mTargetLookVector);
                mCurrentLookAtIndex = mLatestIndex;

                if (!mIsMoving)
                {
                    Execute();
                }
            }

            if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
            {
                mIsAiming = !mIsAiming;
            }
        }

        private void OnGUI()
        {
            DrawMovePositionElements();

            GUILayout.Space(25f);

            DrawLookPositionElements();

            GUILayout.Space(25f);

            DrawExecuteButton();
        }

        /// <summary>
        /// Starts at a random index and walks forward, wrapping to 0, until an entry has a
        /// TargetTransform. With four entries, a start of 2 and entries 2 and 3 empty, it returns
        /// entry 0. The loop ends only if some entry has one.
        /// </summary>
        private Vector3? GetRandomTestPosition(TestPosition[] positions, string prefix, Vector3? currentPosition = null)
        {
            var randomIndex = UnityEngine.Random.Range(0, positions.Length);

            var tryTilSuccessful = true;

            while (tryTilSuccessful)
            {
                if (positions[randomIndex].TargetTransform == null)
                {
                    randomIndex++;

                    if (randomIndex > positions.Length - 1)
                    {
                        randomIndex = 0;
                    }

                    continue;
                }

                tryTilSuccessful = false;
            }

            Debug.Log($"{prefix}: {positions[randomIndex].Name}");

            mLatestIndex = randomIndex;

            return positions[randomIndex].TargetTransform.position;
        }

        private void DrawExecuteButton()
        {
            using (var horizontal = new GUILayout.HorizontalScope())
            {
                GUILayout.Space(25f);

                using (var vs = new GUILayout.VerticalScope())
                {
                    GUILayout.Label($"MoveTo: {(mDesiredMoveToPosition.HasValue ? mDesiredMoveToPosition.ToString() : "null")}");
                    GUILayout.Label($"LookAt: {(mDesiredLookPosition.HasValue ? mDesiredLookPosition.ToString() : "null")}");

                    GUILayout.Space(5f);

                    // Enabled when a move target waits and no step runs, or whenever a look target
                    // waits; Execute still does nothing while mIsMoving is true.
                    GUI.enabled = ((!mIsMoving) && (mDesiredMoveToPosition.HasValue)) || (mDesiredLookPosition.HasValue);

                    if (GUILayout.Button("Side Step"))
                    {
                        Execute();
                    }

                    GUI.enabled = true;
                }
            }
        }

        private void Execute()
        {
            if (!SetTargetValues())
            {
                return;
            }

            mIsMoving = true;

            TriggerSiteStep();
        }
        /// <summary>
        /// Switches off any active aim before firing the trigger.
        /// </summary>
        private void TriggerSiteStep()
        {
            EndAim();
            mAnimator.SetTrigger("SideStep");
        }

        /// <summary>
        /// The non-short-circuit | makes both methods run, where || would skip the look values
        /// after a successful move. Move runs first because it sets mSplitValues and
        /// mTargetMoveToPosition, which SetLookAtValues reads.
        /// </summary>
        private bool SetTargetValues()
        {
            return SetMoveToValues() | SetLookAtValues();
        }

        private bool SetMoveToValues()
        {
            // Reset before the early return, so a look-only step is never treated as split.
            mSplitValues = false;

            if ((mIsMoving)
                || (!mDesiredMoveToPosition.HasValue))
            {
                return false;
            }

            mTargetMoveToPosition = mDesiredMoveToPosition.Value;
            mDesiredMoveToPosition = null;

            var currentDistance = Vector3.Distance(mTransform.position, mTargetMoveToPosition.Value);

            // A move within 0.05 of mMaxDistance is split: with StepOffset 0.4 the window is 0.75
            // to 0.85, so a target 0.8 along world +x gives PlayThrough 2 and X = 0.4. Any other
            // distance plays once with the full offset.
            if (Mathf.Abs(currentDistance - mMaxDistance) <= 0.05f)
            {
                mSplitValues = true;
                mAnimator.SetInteger(Parameters.AnimatorParameters.PlayThrough.Name, 2);
            }
            else
            {
                mAnimator.SetInteger(Parameters.AnimatorParameters.PlayThrough.Name, 1);
            }

            // The offsets are world-space X and Z differences, not relative to the character's
            // facing; Y is ignored.
            var x = (mTargetMoveToPosition.Value.x - mTransform.position.x) / (mSplitValues ? 2 : 1);
            mAnimator.SetFloat(Parameters.AnimatorParameters.SideStepDirectionX.Name, x);

            var z = (mTargetMoveToPosition.Value.z - mTransform.position.z) / (mSplitValues ? 2 : 1);
            mAnimator.SetFloat(Parameters.AnimatorParameters.SideStepDirectionZ.Name, z);

            return true;
        }

        private bool SetLookAtValues()
        {
            if ((mIsMoving)
                || (!mDesiredLookPosition.HasValue))
            {
                return false;
            }

            mTargetLookPosition = mDesiredLookPosition.Value;
            mDesiredLookPosition = null;

            Vector3 position;

            // Looks from where the character will stand; mTargetMoveToPosition is never cleared,
            // so after any move it holds the latest move target, and the current position is used
            // only before the first move.
            var destination = mTargetMoveToPosition;

            if (destination != null)
            {
                position = destination.GetValueOrDefault();
            }
            else
            {
                position = mTransform.position;
            }

            mTargetLookVector = (mTargetLookPosition.Value - position).normalized;

            // Cross(up, forward) is the character's right, so the sign is +1 for targets on the
            // right and -1 on the left; Mathf.Sign gives +1 for 0.
            var direction = Mathf.Sign(
                Mathf.Clamp(
                    Vector3.Dot(Vector3.Cross(Vector3.up, mTransform.forward), mTargetLookVector.Value),
                    -1f,
                    1f));

            // Acos gives 0 to 180 degrees and the sign extends this to -180 to 180, so a target
            // directly left gives -90. The look vector keeps its height, so a raised target adds
            // to the angle.
            var angle = Mathf.Acos(Vector3.Dot(mTransform.forward, mTargetLookVector.Value)) * Mathf.Rad2Deg * direction;

            // Float error can push the dot product just past ±1, where Acos returns NaN; that case
            // becomes 0.
            if (float.IsNaN(angle))
            {
                angle = 0f;
            }

            // A split move turns half the angle in each half; a look-only or unsplit step plays
            // once, so PlayThrough is set to 1 here as well.
            if (mSplitValues)
            {
                angle /= 2f;
            }
            else
            {
                mAnimator.SetInteger(Parameters.AnimatorParameters.PlayThrough.Name, 1);
            }

            angle = (float) Math.Round(angle, 2);
            mAnimator.SetFloat(Parameters.AnimatorParameters.SideStepAngle.Name, angle);
            return true;
        }

        private void DrawMovePositionElements()
        {
            using (var vertical = new GUILayout.VerticalScope())
            {
                GUILayout.Space(25f);

                using (var horizontal = new GUILayout.HorizontalScope())
                {
                    GUILayout.Space(25f);

                    GUILayout.Label($"Move Position");
                }

                GUILayout.BeginHorizontal();
                GUILayout.Space(25f);

                // Puts three buttons in each row by closing and reopening the horizontal group
                // after every third one.
                for (var i = 0; i < MoveToPositions.Length; i++)
                {
                    var position = MoveToPositions[i];
                    GUI.enabled = position.TargetTransform != null;
                    // A click only queues the position; the Side Step button or a finished step
                    // applies it.
                    if (GUILayout.Button(position.Name, GUILayout.Width(BUTTON_SIZE), GUILayout.Height(BUTTON_SIZE))) mDesiredMoveToPosition = position.TargetTransform.position;
                    GUI.enabled = true;

                    if ((i + 1) % 3 == 0)
                    {
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(25f);
                    }
                }

                GUILayout.EndHorizontal();
            }
        }

        private void DrawLookPositionElements()
        {
            using (var vertical = new GUILayout.VerticalScope())
            {
                GUILayout.Space(25f);

                using (var horizontal = new GUILayout.HorizontalScope())
                {
                    GUILayout.Space(25f);

                    GUILayout.Label($"Look Position");
                }

                GUILayout.BeginHorizontal();
                GUILayout.Space(25f);

                for (var i = 0; i < LookAtPositions.Length; i++)
                {
                    var position = LookAtPositions[i];
                    GUI.enabled = position.TargetTransform != null;
                    if (GUILayout.Button(position.Name, GUILayout.Width(BUTTON_SIZE), GUILayout.Height(BUTTON_SIZE))) { mDesiredLookPosition = position.TargetTransform.position; mCurrentLookAtIndex = i; }
                    GUI.enabled = true;

                    if ((i + 1) % 3 == 0)
                    {
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(25f);
                    }
                }

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Gizmos.DrawIcon loads the icon by name from the project's Gizmos folder, here
        /// Directions/ plus the position name, and draws it OFFSET above each target.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            foreach (var position in MoveToPositions)
            {
                if (position.TargetTransform == null)
                {
                    continue;
                }

                Gizmos.DrawIcon(position.TargetTransform.position + new Vector3(0f, OFFSET, 0f), $"Directions/{position.Name}", false);
            }

            foreach (var position in LookAtPositions)
            {
                if (position.TargetTransform == null)
                {
                    continue;
                }

                Gizmos.DrawIcon(position.TargetTransform.position + new Vector3(0f, OFFSET, 0f), $"Directions/{position.Name}", false);
            }
        }

        /// <summary>
        /// Only SideStepFinished is handled. mIsMoving is cleared first so that the queued picks
        /// can be applied.
        /// </summary>
        public void PublishAnimationEvent(string eventName)
        {
            switch (eventName)
            {
                case "SideStepFinished":
                    mIsMoving = false;

                    if (SetTargetValues())
                    {
                        mIsMoving = true;
                        TriggerSiteStep();
                    }
                    else
                    {
                        // With nothing queued, the character aims at the current look target
                        // instead of stepping again.
                        mIsAiming = true;
                        AimAtTarget();
                    }

                    break;
            }
        }

        private void AimAtTarget()
        {
            if (mIsMoving)
            {
                return;
            }

            // AimIK must be on this component's own object.
            var aimIk = GetComponent<AimIK>();

            // A destroyed Unity object compares equal to null, so once EndAim's Destroy has taken
            // effect a new _AimTarget is created.
            if (mAimTarget == null)
            {
                mAimTarget = new GameObject("_AimTarget");
            }

            // Searches the look target and its children; First throws if no name contains
            // TargetAnchorName.
            var targetAnchor =
                LookAtPositions[mCurrentLookAtIndex].TargetTransform.GetComponentsInChildren<Transform>().First(t => t.name.Contains(TargetAnchorName));

            mAimTarget.transform.position = targetAnchor.position;
            aimIk.solver.target = mAimTarget.transform;

            aimIk.solver.transform = GetAimTransformInHandR();
            aimIk.solver.IKPositionWeight = 1f;

            var lookIkManager = GetComponentInChildren<LookIkManager>();

            if (lookIkManager != null)
            {
                lookIkManager.OverrideTransform(mAimTarget.transform, 0f);
            }
        }

        private void EndAim()
        {
            // Destroys the solver's target object, which in this class only AimAtTarget assigns,
            // then clears the solver's target and aim transform.
            var aimIk = GetComponent<AimIK>();
            aimIk.solver.IKPositionWeight = 0f;

            if (aimIk.solver.target != null)
            {
                Destroy(aimIk.solver.target.gameObject);
            }

            aimIk.solver.target = null;
            aimIk.solver.transform = null;

            var lookIkManager = GetComponentInChildren<LookIkManager>();

            if (lookIkManager != null)
            {
                lookIkManager.RemoveOverride(1f);
            }
        }

        private Transform GetAimTransformInHandR()
        {
            // Finds the first transform on or under this object whose name contains _anchor_handR,
            // then the first under it whose name contains AimTransformAnchorName; if either is
            // missing, First throws.
            return GetComponent<Transform>().GetComponentsInChildren<Transform>().First(t => t.name.Contains("_anchor_handR"))
                .GetComponentsInChildren<Transform>().First(t => t.name.Contains(AimTransformAnchorName));
        }

        /// <summary>
        /// Serializable so the arrays can be filled in the inspector; Name labels the button and
        /// the log line and selects the gizmo icon.
        /// </summary>
        [Serializable]
        public class TestPosition
        {
            [UsedImplicitly]
            public string Name;

            [UsedImplicitly]
            public Transform TargetTransform;
        }
    }
}
