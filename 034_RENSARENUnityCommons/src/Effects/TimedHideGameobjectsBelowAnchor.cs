/*
 * Caches the direct children of a named anchor on the target object, then counts time in Update.
 * Once DisableTime is reached it deactivates those children, and once EnableTime is reached it
 * reactivates them and finishes. Execute enables the component to start the timing, and
 * FinishEffect disables it again.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.TechArt;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    public class TimedHideGameobjectsBelowAnchor : AVisualEffect
    {
        private List<Transform> mChildren = new List<Transform>();

        public string AnchorName;

        [AnimationFrames(Name = "Disable (Frames")]
        public float DisableTime;

        [AnimationFrames(Name = "Enable (Frames")]
        public float EnableTime;

        private float mTimeAccum = 0f;
        private bool mIsDisabled = false;
        private bool mIsEnabled = false;

        protected override void Execute()
        {
            Transform anchor = TargetObjectController.Anchors.Get(AnchorName);
            if (anchor == null)
            {
                // A missing anchor, or an anchor with no children, ends the effect at once with a
                // logged reason.
                FinishEffect("Found no Anchor with AnchorName " + AnchorName);
                return;
            }

            FindAnchorChildren(anchor);
            if (mChildren.Count < 1)
            {
                FinishEffect("There are no Gameobjects anchored to " + AnchorName);
                return;
            }
            // Resetting the flags and the accumulator lets the same component run again.
            mTimeAccum = 0;
            mIsDisabled = false;
            mIsEnabled = false;
            enabled = true;
        }

        /*
        * Cache all the children anchored to anchor.
        */
        private void FindAnchorChildren(Transform anchor)
        {
            mChildren.Clear();
            // Enumerating a Transform yields only its direct children, not grandchildren.
            foreach (Transform child in anchor)
            {
                mChildren.Add(child);
            }
        }

        private void SetChildrenState(bool state)
        {
            foreach (Transform child in mChildren)
            {
                child.gameObject.SetActive(state);
                Debug.Log($"SetChildrenState | {child.gameObject.name}: {child.gameObject.activeSelf}");
            }
        }

        private void Update()
        {
            mTimeAccum += Time.deltaTime;

            // Each switch fires once; if EnableTime is not after DisableTime, both run in the same
            // frame, disabling first and then enabling.
            if (!mIsDisabled && mTimeAccum >= DisableTime)
            {
                mIsDisabled = true;
                SetChildrenState(false);
            }

            if (!mIsEnabled && mTimeAccum >= EnableTime)
            {
                mIsEnabled = true;
                SetChildrenState(true);
                FinishEffect("");
            }
        }

        private void FinishEffect(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Debug.Log(message);
            }
            enabled = false;
            OwningTimeline.EffectFinished(this);
        }
    }
}
