/*
 * Fades the renderer material colours of a list of objects over FadeTime seconds. Execute resets
 * the clock and starts playing. Each frame Update blends every material from FromColor toward
 * ToColor. Once FadeTime has passed, the effect reports to the owning timeline and can destroy the
 * faded objects.
 */
namespace RENSAREN.Content.Effects
{
    using System;
    using Dalvevio.Unity.Timelines.Interfaces;
    using UnityEngine;

    public class FadeGameObject : MonoBehaviour, IVisualEffect
    {
        #region Nested type: FadeObject

        [Serializable]
        public class FadeObject
        {
            public GameObject     Gameobject;
            public Color          FromColor;
            public Color          ToColor;
            public AnimationCurve BlendCurve;
        }

        #endregion

        public FadeObject[] FadeGameObjects;
        public float FadeTime;
        public bool DestroyGameObjects;

        private float mTimeAccum;
        private bool mPlaying;
        /// <summary>
        /// Stored by Execute; Finish needs it to report back.
        /// </summary>
        private ITimeline mOwningTimeline;

        private void Update()
        {
            if(mPlaying == false)
                return;

            mTimeAccum += UnityEngine.Time.deltaTime;

			for(var i = 0; i < FadeGameObjects.Length; i++)
			{
				var fadeGameObject = FadeGameObjects[i];

				// Entries without an object, for example ones already destroyed, are skipped.
				if (fadeGameObject.Gameobject == null)
					continue;

				foreach (var material in fadeGameObject.Gameobject.renderer.materials)
				    material.color = Color.Lerp(fadeGameObject.FromColor, fadeGameObject.ToColor, mTimeAccum / FadeTime);
			}

            if(mTimeAccum >= FadeTime)
                Finish();
        }

        private void Finish()
        {
            mPlaying = false;
            mOwningTimeline.EffectFinished(this);

            // Objects are destroyed only after the timeline has been told the effect finished.
            if(DestroyGameObjects)
                DestroyMe();
        }

        private void DestroyMe()
        {
            foreach(var fadeGameObject in FadeGameObjects)
                UnityEngine.Object.Destroy(fadeGameObject.Gameobject);
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            this.mOwningTimeline = owningTimeline;
            this.mTimeAccum      = 0f;
            this.mPlaying        = true;
        }

        /// <summary>
        /// Stopping leaves the colours as they were at that frame.
        /// </summary>
        public void ResetAndDeactivate()
        {
            mPlaying = false;
        }
    }
}
