/*
 * Shows a row of named segment objects on the main target and makes them disappear one after
 * another, fading each out before it hides. Execute gathers the segments from the target's anchor
 * points and activates them. Update advances a shared clock, fades and hides each segment on a
 * schedule staggered by FadeOffset, and calls Finish once the last one is done. Finish hides every
 * segment, restores its alpha and notifies the timeline.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.TechArt;
using Dalvevio.Core.Compatibility.Functional;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class ShipAetherGainEffect : MonoBehaviour, IVisualEffect
    {
        /// <summary>
        /// Anchor names on the target; the array order sets the order in which segments vanish.
        /// </summary>
        public string[] OrderedSegmentNames;
        /// <summary>
        /// Seconds a segment stays up before hiding, counted from its staggered start.
        /// </summary>
        public float Lifetime;
        /// <summary>
        /// Length of the fade that ends at each segment's hide time.
        /// </summary>
        public float FadeDuration;
        /// <summary>
        /// Delay per segment index, so segment i hides at i times FadeOffset plus Lifetime.
        /// </summary>
        public float FadeOffset;

        private GameObject[] mSegments;
        private bool mIsPlaying;
        /// <summary>
        /// Still set when ResetAndDeactivate stops a run mid-play, so the next Update calls Finish
        /// and the timeline is notified.
        /// </summary>
        private bool mWasPlaying;
        private float mCurrentTime;
        private int mStack;
        private ITimeline mOwningTimeline;

		void SetAllSegmentsActive( bool value )
		{
			if( mSegments == null )
				return;

			// Every segment is toggled, and alpha goes back to fully opaque so the next run starts
			// visible.
			mSegments.Apply( s => s.SetActive( value ) );

            ResetAlpha();
		}

        private void ResetAlpha()
        {
            foreach (var s in mSegments)
            {
                // Reading renderer.material gives this renderer its own material instance, so
                // changing it does not affect other segments.
                var color = s.renderer.material.color;
                s.renderer.material.color = new Color(color.r, color.g, color.b, 1f);

            }
        }

        /// <summary>
        /// Each name must resolve to an anchor; a segment's index follows its name's position.
        /// </summary>
        private void GatherSegments(CharacterAnchorPoints targetAnchors)
        {
            mSegments = new GameObject[OrderedSegmentNames.Length];
            for (int i = 0; i < OrderedSegmentNames.Length; i++)
                mSegments[i] = targetAnchors.FindAnchor(OrderedSegmentNames[i]).gameObject;
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;

            var parameters = EffectHelper.ToParameters(programmingEnvironment);
            var target = parameters.MainTarget;

            // When the main target is the source itself, the effect ends at once without showing
            // anything.
            if ((target == parameters.Source))
            {
                Finish();
            }
            else
            {
                var targetAnchors = target.GameObject.GetComponent<CharacterAnchorPoints>();

                mIsPlaying = true;
                mCurrentTime = 0f;
                GatherSegments(targetAnchors);
                SetAllSegmentsActive(true);

                mStack = mSegments.Length;
            }
        }

        public void Update()
        {
            if (!mIsPlaying)
            {
                if (mWasPlaying)
                    Finish();
                return;
            }

            mWasPlaying = true;
            mCurrentTime += Time.deltaTime;

            // Example: Lifetime 1, FadeDuration 0.5 and FadeOffset 0.2 fade segment 0 from 0.5 to
            // 1.0 seconds and segment 2 from 0.9 to 1.4, hiding each at the end of its fade.
            for (int i = 0; i < mSegments.Length; i++)
            {
                var startTime = i * FadeOffset;
                var fadeStart = startTime + Lifetime;
                var target = mSegments[i];
                if (mCurrentTime >= fadeStart)
                {
                    mStack--;
                    target.SetActive(false);
                    continue;
                }

                var color = target.renderer.material.color;
                if (mCurrentTime >= fadeStart - FadeDuration)
                {
                    // At 0.75 seconds, segment 0 in that example is halfway through its fade, so
                    // its alpha is 0.5.
                    var alpha = Mathf.Lerp(1f, 0f, (mCurrentTime - (fadeStart - FadeDuration))/FadeDuration);
                    target.renderer.material.color = new Color(color.r, color.g, color.b, alpha);
                }
            }

            // The end comes one FadeOffset after the last segment hides; with three segments in
            // the example that is 1.6 seconds.
            if ( mCurrentTime >= ( mSegments.Length * FadeOffset ) + Lifetime )
                Finish();
        }

        private void Finish()
        {
            mIsPlaying = false;
            mWasPlaying = false;
            SetAllSegmentsActive(false);
            mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            SetAllSegmentsActive(false);
            mIsPlaying = false;
            mCurrentTime = 0f;
        }
    }
}
