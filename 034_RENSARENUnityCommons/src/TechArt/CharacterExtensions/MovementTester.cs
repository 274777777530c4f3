/*
 * Lets a tester cycle through every object with an Animator under SearchParent, showing one at a
 * time and driving it with on-screen buttons built from CharacterSpeeds. Awake hides all
 * candidates and calls InitializeTarget, which shows the current one and caches its transform and
 * Animator; Update and OnGUI rely on those caches. Each speed button goes through SetParameters,
 * which sets the animator's Speed parameter and playback rate and starts a ramp toward a transform
 * speed. Update applies that ramp each frame and wraps movement along the forward axis between
 * MinZPos and MaxZPos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.CharacterExtensions
{
    public class MovementTester : MonoBehaviour
    {
        /// <summary>
        /// One preset, shown as a button. AnimatorSpeed goes to the animator's Speed parameter and
        /// also gates movement, since Update only moves the character while it is above zero.
        /// </summary>
        [Serializable]
        public class CharacterSpeed
        {
            public string               Name;
            public float                AnimatorSpeed;
            public float                AnimatorSpeedFactor = 1f;
            public float                TransformSpeed;
            /// <summary>
            /// Seconds of ramp per unit of change in AnimatorSpeed, because SetParameters
            /// multiplies it by that change.
            /// </summary>
            public float                SpeedupTime;
            public AnimatorExtension.SetAnimatorParameterOnExecution[]   AnimatorParameters;
            public FinalIKExtensions.SetFinalIKParametersOnExecution[]   FinalIkParameters;
        }

        /// <summary>
        /// InitializeTarget overwrites this with the active character; a value set beforehand is
        /// moved to the origin and hidden on the first call.
        /// </summary>
        public GameObject       Target;
        public Transform        SearchParent;

        public RuntimeAnimatorController TargetAnimator;

        /// <summary>
        /// These bound the wrap in Update. Leaving the band jumps twice MaxZPos in either
        /// direction, which equals the band width for the defaults of 5 and -5.
        /// </summary>
        public float            MaxZPos = 5.0f;
        public float            MinZPos = -5.0f;

        /// <summary>
        /// Must be a valid index into CharacterSpeeds, because InitializeTarget reads that preset
        /// for every newly shown character.
        /// </summary>
        public int              StartIndex;
        public CharacterSpeed[] CharacterSpeeds;

        private Animator        mAnimator;

        private float           mAnimatorSpeed;
        private float           mTargetedTransformSpeed;
        private float           mSourceTransformSpeed;
        private float           mSpeedupT;
        private float           mSpeedupTime;

        private Vector3         mInitialPosition = Vector3.zero;
        private Transform       mTargetTransform;

        private List<GameObject> mCharacters = new List<GameObject>();
        private int mCurrentCharacterIndex;

        private void Awake()
        {
            if (SearchParent != null)
            {
                mCharacters = SearchParent.GetComponentsInChildren<Animator>(true).Select(c => c.gameObject).ToList();
                if (mCharacters.Count > 0)
                {
                    foreach (var character in mCharacters)
                    {
                        character.SetActive(false);
                    }
                }
                else
                {
                    Debug.LogError(string.Format("{0}.{1}: No '{2}' found under {3}", nameof(MovementTester), nameof(Awake), nameof(CharacterController), SearchParent));
                    // A disabled component gets no Update or OnGUI calls, which would otherwise
                    // use the uncached Animator and transform.
                    enabled = false;
                    return;
                }

                InitializeTarget();
            }
            else
            {
                Debug.LogError(string.Format("{0}.{1}: No {2} defined!", nameof(MovementTester), nameof(Awake), nameof(SearchParent)));
                enabled = false;
                return;
            }
        }

        private void InitializeTarget()
		{
			// On a switch, the previous character is parked at the origin and hidden before the
			// next one is shown.
			if (Target != null)
			{
				Target.transform.position = mInitialPosition;
				Target.SetActive(false);
			}

			Target                  = mCharacters[mCurrentCharacterIndex];
			Target.SetActive(true);

            mTargetTransform        = Target.transform;
            mAnimator               = Target.GetComponent<Animator>();

            if (TargetAnimator != null)
                mAnimator.runtimeAnimatorController = TargetAnimator;

            // Applying the StartIndex preset runs its animator and Final IK parameter actions. The
            // stop call after it zeroes Speed and movement, so those actions stay applied on a
            // character at rest.
            SetParameters(CharacterSpeeds[StartIndex].AnimatorSpeed, CharacterSpeeds[StartIndex].TransformSpeed, CharacterSpeeds[StartIndex].SpeedupTime, CharacterSpeeds[StartIndex].AnimatorSpeedFactor, CharacterSpeeds[StartIndex].AnimatorParameters, CharacterSpeeds[StartIndex].FinalIkParameters);
			SetParameters(0f, 0f, 0f, 1f);
		}

        private void Update()
        {
            if (mAnimatorSpeed > 0f)
            {
                // With a zero ramp time, the division gives infinity, which Clamp01 turns into 1,
                // so the target speed applies at once.
                mSpeedupT += Time.deltaTime / mSpeedupTime;
                float speed = Mathf.Lerp(mSourceTransformSpeed, mTargetedTransformSpeed, Mathf.Clamp01(mSpeedupT));

                mTargetTransform.localPosition += mTargetTransform.forward * speed * Time.deltaTime;
                // Example with the defaults: z = 5.02 exceeds 5 and becomes 5.02 - 10 = -4.98.
                if (mTargetTransform.localPosition.z > MaxZPos)
                    mTargetTransform.localPosition = new Vector3(mTargetTransform.localPosition.x, mTargetTransform.localPosition.y, mTargetTransform.localPosition.z - MaxZPos * 2f);
                else if (mTargetTransform.localPosition.z < MinZPos)
                    mTargetTransform.localPosition = new Vector3(mTargetTransform.localPosition.x, mTargetTransform.localPosition.y, mTargetTransform.localPosition.z + MaxZPos * 2f);
            }
        }

        private void OnGUI()
        {
            if (GUILayout.Button("Reset"))
                mTargetTransform.position = mInitialPosition;

            GUILayout.Space(10f);
            if (GUILayout.Button("Stop"))
                SetParameters(0f, 0f, 0f, 1f);

            GUILayout.Space(10f);
            for (int i = 0; i < CharacterSpeeds.Length; i++)
            {
                var entry = CharacterSpeeds[i];
                if (GUILayout.Button(string.Format("{0} | {1} | {2}", entry.Name, entry.AnimatorSpeed, entry.TransformSpeed)))
                {
                    SetParameters(entry.AnimatorSpeed, entry.TransformSpeed, entry.SpeedupTime, entry.AnimatorSpeedFactor, entry.AnimatorParameters, entry.FinalIkParameters);
                    // Only preset buttons fire Execute; Stop and character switching do not.
                    mAnimator.SetTrigger("Execute");
                }
            }

            GUILayout.Space(10f);
            if (GUILayout.Button("Previous Character"))
            {
                // The index wraps both ways: with 3 characters, Previous from 0 gives 2 and Next
                // from 2 gives 0.
                mCurrentCharacterIndex--;
                if (mCurrentCharacterIndex < 0)
                    mCurrentCharacterIndex = mCharacters.Count - 1;

                InitializeTarget();
            }

            if (GUILayout.Button("Next Character"))
            {
                mCurrentCharacterIndex++;
                if (mCurrentCharacterIndex >= mCharacters.Count)
                    mCurrentCharacterIndex = 0;

                InitializeTarget();
            }
		}

        private void SetParameters(float animatorSpeedParameter, float transformSpeed, float speedupTime, float animatorSpeedFactor,
            AnimatorExtension.SetAnimatorParameterOnExecution[] animatorParameters = null,
            FinalIKExtensions.SetFinalIKParametersOnExecution[] finalIkParameters = null)
        {
            // The ramp length scales with the jump in animator speed. Going from 0 to 2 with
            // speedupTime 0.5 gives a 1 second ramp, while reselecting the same speed gives 0 and
            // switches instantly.
            float delta = Mathf.Abs(mAnimatorSpeed - animatorSpeedParameter);
            // Read before mAnimatorSpeed is overwritten. A stopped character counts as speed 0,
            // not as the stale lerp end.
            float currentTransformSpeed = mAnimatorSpeed > 0f ? Mathf.Lerp(mSourceTransformSpeed, mTargetedTransformSpeed, Mathf.Clamp01(mSpeedupT)) : 0f;
            mAnimatorSpeed = animatorSpeedParameter;
            mAnimator.SetFloat(AnimatorParameters.Speed.Name, mAnimatorSpeed);

            mAnimator.speed = animatorSpeedFactor;
            // The lerp starts from the transform speed the character currently moves at.
            mSourceTransformSpeed = currentTransformSpeed;

            mTargetedTransformSpeed = transformSpeed;
            mSpeedupTime = speedupTime * delta;
            mSpeedupT = 0f;

            // Null arrays, as passed by the stop calls, are skipped.
            if (animatorParameters != null)
                foreach (var param in animatorParameters)
                    param.Execute();

            if (finalIkParameters != null)
                foreach (var param in finalIkParameters)
                    param.Execute();
        }
    }
}
