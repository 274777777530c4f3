/*
 * Slides a set of transforms forward along their local z axis over time. EffectExecute first fixes
 * the total distance, then looks up each entry's transform by anchor name. It also records the
 * start and end positions and the longest duration. Update moves each transform along its blend
 * curve. The effect deactivates and reports to the timeline once the elapsed time reaches endPerc
 * of the longest duration. Reset stops the effect and can put the transforms back.
 */
namespace RENSAREN.Content.Effects
{
    using System;
    using RENSAREN.UnityCommons.Interfaces.Visualization;
    using UnityEngine;

    internal class MoveTransformsEffect : BaseEffect
    {
        /// <summary>
        /// One moving entry. StartPosition and EndPosition are filled in at execution, so they are
        /// hidden in the inspector.
        /// </summary>
        [Serializable]
        public class MoveObject
        {
            public string TargetName;
            public Transform TargetTransform;
            public float Duration;
            [HideInInspector] public Vector3 StartPosition;
            [HideInInspector] public Vector3 EndPosition;
            public AnimationCurve BlendCurve;
        }

        private float mTimeAccum;
        private bool mIsDebug;
        /// <summary>
        /// The longest Duration among entries that have a transform; it sets when the effect ends.
        /// </summary>
        private float mMaxDuration;

        public string startAnchor;
        public bool useDynamicDistance;
        public float dist;
        private float distance;
        /// <summary>
        /// Whether Reset moves the transforms back to their recorded start positions.
        /// </summary>
        public bool reset = true;
        public string HitTag = "hitTarget";
        /// <summary>
        /// The fraction of the longest duration after which the effect ends. Example: 0.8 with a
        /// longest duration of 2 s ends it at 1.6 s.
        /// </summary>
        public float endPerc = 1f;
        public MoveObject[] MoveObjects;

        protected override void EffectExecute()
        {
            // Example: an anchor 3 units from the target with dist 1 gives a distance of 4.
            if(useDynamicDistance)
                this.distance = Vector3.Distance(SourceAnchors.FindAnchor(startAnchor).position, Environment.TargetWorldPosition.ToVector3()) + dist;
            else
                this.distance = dist;

            GetTransformsFromAnchor();

            // Only the first entry is reactivated when inactive, and only if it has a transform.
            if(MoveObjects.Length > 0 && MoveObjects[0].TargetTransform != null && MoveObjects[0].TargetTransform.gameObject.activeSelf == false)
                MoveObjects[0].TargetTransform.gameObject.SetActive(true);

            mTimeAccum = 0f;
        }

        private void Update()
        {
            if(bActive == false)
                return;

            mTimeAccum += Time.deltaTime;

            foreach(var moveObject in MoveObjects)
            {
                if(moveObject.TargetTransform == null)
                    continue;

                // Each entry clamps its own fraction, so shorter entries hold their end position
                // while longer ones keep moving. Example: a Duration of 0.5 at 0.25 s samples the
                // curve at 0.5.
                moveObject.TargetTransform.localPosition = Vector3.Lerp(moveObject.StartPosition,
                                                                        moveObject.EndPosition,
                                                                        moveObject.BlendCurve.Evaluate(Mathf.Clamp(mTimeAccum / moveObject.Duration,
                                                                                                                   0f,
                                                                                                                   1f)));
            }

            if(mTimeAccum >= endPerc * mMaxDuration)
                DeactivateMe();

            if(mTimeAccum >= mMaxDuration)
                DeactivateMe();
        }

        private void GetTransformsFromAnchor()
        {
            for(var i = 0; i < MoveObjects.Length; i++)
            {
                // An empty name keeps the transform set in the inspector. Otherwise the anchor
                // lookup result replaces it, even when that result is null.
                if(MoveObjects[i].TargetName != "")
                {
                    var found = SourceAnchors.FindAnchor(MoveObjects[i].TargetName);
                    MoveObjects[i].TargetTransform = found;
                }

                if(MoveObjects[i].TargetTransform == null)
                    continue;

                MoveObjects[i].StartPosition = MoveObjects[i].TargetTransform.localPosition;
                // The distance is split by the count of all entries, including ones without a
                // transform. Example: a distance of 4 with 2 entries moves each one 2 units along
                // z.
                MoveObjects[i].EndPosition   = MoveObjects[i].StartPosition + new Vector3(0f, 0f, distance / MoveObjects.Length);
                mMaxDuration                 = Mathf.Max(mMaxDuration, MoveObjects[i].Duration);
            }

            // With no entries there is nothing to move, so the effect finishes at once.
            if(MoveObjects.Length == 0)
                DeactivateMe();
        }

        private void DeactivateMe()
        {
            bActive         = false;
            mTimeAccum      = 0f;
            // While mIsDebug is true, deactivation does not report to the timeline.
            if (mIsDebug == false)
                OwningTimeline.EffectFinished(this);
        }

        /// <summary>
        /// Stops the effect and resets its clock. Start positions are restored only when reset is
        /// set.
        /// </summary>
        public void Reset()
        {
            bActive         = false;
            mTimeAccum      = 0f;
            if (reset)
                ResetTargetTransforms();
        }

        private void ResetTargetTransforms()
        {
            foreach(var moveObject in MoveObjects)
            {
                if(moveObject.TargetTransform != null)
                    moveObject.TargetTransform.localPosition = moveObject.StartPosition;
            }
        }
    }
}
