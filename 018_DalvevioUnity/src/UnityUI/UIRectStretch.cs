/*
 * Sizes this RectTransform from a target rect, every Update or from the context menu. The target
 * is an explicit rect, the parent canvas's rect or the parent's rect. Width, height or both are
 * set to the target's size times a multiplier clamped to 0 to 100, minus the inset on both sides.
 * It can switch itself off after one run in play mode or after a set time.
 */
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    [UnityEngine.RequireComponent(typeof(UnityEngine.RectTransform))]
    [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class UIRectStretch : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Resolves the target once and caches it in Target: the explicit Target if set; otherwise
        /// the rect of the nearest parent Canvas for TargetTypes.Canvas, or else the parent's rect
        /// through the setter.
        /// </summary>
        private UnityEngine.RectTransform mTarget
        {
            get
            {
                if (Target != null)
                {
                    return Target;
                }
                if (TargetType == TargetTypes.Canvas)
                {
                    return Target = GetComponentInParent<UnityEngine.Canvas>().GetComponent<UnityEngine.RectTransform>();
                }
                return mTarget = transform.parent.GetComponent<UnityEngine.RectTransform>();
            }
            set { Target = value; }
        }

        private UnityEngine.RectTransform mRect
        {
            get
            {
                if (mRectTransform != null)
                {
                    return mRectTransform;
                }
                return mRectTransform = GetComponent<UnityEngine.RectTransform>();
            }
            set { mRectTransform = value; }
        }

        /// <summary>
        /// Subtracted from both sides, so the size shrinks by twice each component.
        /// </summary>
        public Vector2 Inset = Vector2.zero;

        public Vector2 Multiplier = Vector2.one;

        public bool DisableInTime;
        public float DisableTimer;
        public bool ExecuteOnce;
        private UnityEngine.RectTransform mRectTransform;

        private float mTimeAccum;

        public Styles Style;

        public UnityEngine.RectTransform Target;
        public TargetTypes TargetType;

        private void OnEnable()
        {
            mTimeAccum = 0.0f;
        }

        private void Update()
        {
            Execute();
        }

        [ContextMenu("Execute")]
        public void Execute()
        {
            // With Style None the method returns before the timer, so DisableInTime never fires.
            if (mTarget == null || Style == Styles.None)
            {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // Starts from the current sizeDelta so an axis the style leaves out keeps its value.
            var rectSize = mRect.sizeDelta;
            if (Style == Styles.Horizontal || Style == Styles.Both)
            {
                // For target width 500, Multiplier.x 0.5 and Inset.x 10, the width becomes 250 -
                // 20 = 230.
                rectSize.x = mTarget.rect.width * Mathf.Clamp(Multiplier.x, 0, 100) - Inset.x * 2;
            }
            if (Style == Styles.Vertical || Style == Styles.Both)
            {
                rectSize.y = mTarget.rect.height * Mathf.Clamp(Multiplier.y, 0, 100) - Inset.y * 2;
            }

            mRect.sizeDelta = rectSize;

            // The isPlaying check lets the context menu run this in the editor without disabling
            // the component.
            if (ExecuteOnce && Application.isPlaying)
            {
                enabled = false;
            }

            if (DisableInTime)
            {
                if (mTimeAccum >= DisableTimer)
                {
                    enabled = false;
                }
            }
        }

        public enum Styles
        {
            None,
            Horizontal,
            Vertical,
            Both
        }

        public enum TargetTypes
        {
            Parent,
            Canvas
        }
    }
}
