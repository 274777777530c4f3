/*
 * Animates a floating text's scale, its anchor target's world position and its text colour, each
 * along its own AnimationCurve, then destroys itself and the anchor. OnEnable runs Init, which
 * picks the default style if none was chosen, draws a random end offset, and takes each channel's
 * duration from its curve's last key time. Update advances one shared clock and finishes each
 * channel separately by snapping it to its end value. Callback fires either when all channels
 * finish or, with UseEarlyExitTime, once EarlyExitTime has passed; destruction always waits for
 * all three channels.
 */
using System;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [IgnoreForCoverage]
    public class FloatingTextController : MonoBehaviour {
        /// <summary>
        /// One named set of curves and end values. SetStyle and SetDefaultStyle pick an entry from
        /// Styles by matching its Style field.
        /// </summary>
        [Serializable]
        public class FloatingTextStyle {
            public AnimationCurve ColorCurve;
            [Header("Text Color")]
            public Color ColorFrom;
            public Color ColorTo;
            public float EarlyExitTime;
            public AnimationCurve OffsetCurve;
            [Header("Rect Offset")]
            public Vector3 OffsetFrom;
            public Vector3 OffsetToMax;
            public Vector3 OffsetToMin;
            public AnimationCurve ScalingCurve;
            [Header("Rect Scaling")]
            public Vector3 ScalingFrom;
            public Vector3 ScalingTo;

            [GameLogicIdField(typeof (FloatingTextStyles))]
            public string Style;
            [Header("Early Exit Time")]
            public bool UseEarlyExitTime;
        }

        /// <summary>
        /// Invoked at most once per shown text, then set to null.
        /// </summary>
        public Action Callback;
        [GameLogicIdField(typeof (FloatingTextStyles))]
        public string DefaultStyle;
        private bool mColorDone;
        private float mColorDuration;
        private Vector3 mCurrentOffsetTo;

        [NonSerialized]
        private FloatingTextStyle mCurrentStyle;

        private bool mEarlyExit;
        private float mEarlyExitDuration;
        private Vector3 mInitialParentPosition;
        private bool mOffsetDone;
        private float mOffsetDuration;
        private bool mScalingDone;
        private float mScalingDuration;
        private Transform mTargetAnchor;
        private ITextMeshProUGUIAccess mText;
        private float mTimeAccum;

        private bool mUseEarlyExitTime;


        public RectTransform RectTransform;

        public FloatingTextStyle[] Styles;
        public GameObject TextComponentHolder;

        /// <summary>
        /// Lazily reads the target of this object's UIRectAnchorTransform and, through the setter,
        /// records that target's world position as the base the offset is added to. Init clears
        /// mTargetAnchor, so each enable fetches the target and base position again. The setter
        /// ignores null, so while no target is set the getter searches again on every access.
        /// </summary>
        private Transform mTarget {
            get {
                if (mTargetAnchor == null) {
                    return mTarget = GetComponent<UIRectAnchorTransform>().Target;
                }
                return mTargetAnchor;
            }
            set {
                if (value != null) {
                    mTargetAnchor = value;
                    mInitialParentPosition = value.transform.position;
                }
            }
        }

        private void OnEnable() {
            Init();
        }

        private void Init() {
            if (mCurrentStyle == null) {
                SetDefaultStyle();
            }

            mText = TextComponentHolder.GetComponent<ITextMeshProUGUIAccess>();
            mTargetAnchor = null;

            // Each axis is drawn independently between OffsetToMin and OffsetToMax. With Min (-1,
            // 1, 0) and Max (1, 2, 0), the end offset has x in [-1, 1], y in [1, 2] and z equal to
            // 0.
            mCurrentOffsetTo = new Vector3(UnityEngine.Random.Range(mCurrentStyle.OffsetToMin.x, mCurrentStyle.OffsetToMax.x),
                                           UnityEngine.Random.Range(mCurrentStyle.OffsetToMin.y, mCurrentStyle.OffsetToMax.y),
                                           UnityEngine.Random.Range(mCurrentStyle.OffsetToMin.z, mCurrentStyle.OffsetToMax.z));

            // A channel ends at its curve's last key time: scaling keys at 0 and 0.4 finish
            // scaling at 0.4 s. These durations and the drawn offset are read here only, so a
            // SetStyle call after enabling changes the curves and colours used in Update but not
            // these values.
            mScalingDuration = mCurrentStyle.ScalingCurve.keys[mCurrentStyle.ScalingCurve.keys.Length - 1].time;
            mOffsetDuration = mCurrentStyle.OffsetCurve.keys[mCurrentStyle.OffsetCurve.keys.Length - 1].time;
            mColorDuration = mCurrentStyle.ColorCurve.keys[mCurrentStyle.ColorCurve.keys.Length - 1].time;

            mEarlyExitDuration = mCurrentStyle.EarlyExitTime;
            mUseEarlyExitTime = mCurrentStyle.UseEarlyExitTime;

            mTimeAccum = 0f;
            mScalingDone = false;
            mOffsetDone = false;
            mColorDone = false;
            mEarlyExit = false;
            RectTransform.localScale = mCurrentStyle.ScalingFrom;
            mText.Color = mCurrentStyle.ColorFrom;
        }

        private void Update() {
            mTimeAccum += Time.deltaTime;

            if (!mScalingDone) {
                //Scaling
                var scalingValue = mCurrentStyle.ScalingCurve.Evaluate(mTimeAccum);
                // Vector3.Lerp clamps the curve value to 0–1, so curve overshoot never goes past
                // ScalingFrom or ScalingTo; Color.Lerp below clamps the same way.
                RectTransform.localScale = Vector3.Lerp(mCurrentStyle.ScalingFrom, mCurrentStyle.ScalingTo, scalingValue);

                if (mTimeAccum >= mScalingDuration) {
                    RectTransform.localScale = mCurrentStyle.ScalingTo;

                    mScalingDone = true;
                }
            }


            if (!mOffsetDone && mTarget != null) {
                //Offset
                var offsetValue = mCurrentStyle.OffsetCurve.Evaluate(mTimeAccum);
                // The offset is relative to the anchor's position when it was captured, not its
                // current one. The whole step is skipped while no target is found.
                mTarget.position = Vector3.Lerp(mCurrentStyle.OffsetFrom, mCurrentOffsetTo, offsetValue) + mInitialParentPosition;

                if (mTimeAccum >= mOffsetDuration) {
                    mTarget.position = mCurrentOffsetTo + mInitialParentPosition;

                    mOffsetDone = true;
                }
            }

            if (!mColorDone) {
                //Colorize
                var colorValue = mCurrentStyle.ColorCurve.Evaluate(mTimeAccum);
                mText.Color = Color.Lerp(mCurrentStyle.ColorFrom, mCurrentStyle.ColorTo, colorValue);

                if (mTimeAccum >= mColorDuration) {
                    mText.Color = mCurrentStyle.ColorTo;

                    mColorDone = true;
                }
            }

            // With EarlyExitTime 0, this becomes true on the first Update.
            if (!mEarlyExit && mTimeAccum >= mEarlyExitDuration) {
                mEarlyExit = true;
            }

            //Destroy the the floating text (if y0u don't use Early Exit Time)
            if (mScalingDone && mOffsetDone && mColorDone && !mUseEarlyExitTime) {
                if (Callback != null) {
                    Callback();
                    Callback = null;
                }
                // The anchor object is destroyed together with this one, both at the end of the
                // frame.
                Destroy(mTargetAnchor.gameObject);
                Destroy(gameObject);
            }

            //Destroy (if you use Early Exit Time)
            if (mEarlyExit && mUseEarlyExitTime) {
                if (Callback != null) {
                    // Callback is cleared before it is invoked, so it runs at most once even if it
                    // throws.
                    var temp = Callback;
                    Callback = null;
                    temp();
                }

                // Destruction still waits for all three channels, which may finish well after the
                // early exit.
                if (mScalingDone && mOffsetDone && mColorDone) {
                    Destroy(mTargetAnchor.gameObject);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// An unknown name logs an error and falls back to the default style.
        /// </summary>
        public void SetStyle(string floatingTextStyle) {
            mCurrentStyle = Array.Find(Styles, s => s.Style == floatingTextStyle);
            if (mCurrentStyle == null) {
                Debug.LogError(string.Format("{0}: Couldn't find style '{1}'.", nameof(FloatingTextController), floatingTextStyle), gameObject);
                SetDefaultStyle();
            }
        }

        /// <summary>
        /// Fallback order: the entry whose Style equals DefaultStyle, then the first entry, then a
        /// new FloatingTextStyle with default field values.
        /// </summary>
        private void SetDefaultStyle() {
            mCurrentStyle = Array.Find(Styles, s => s.Style == DefaultStyle);
            if (mCurrentStyle != null) {
                return;
            }

            if (Styles.Length > 0) {
                mCurrentStyle = Styles[0];
            }
            else {
                mCurrentStyle = new FloatingTextStyle();
            }
        }
    }
}
