/*
 * Spreads a band outward across a cone material from a sound's position, sized by a radius in
 * cells. Execute reads Radius and Position from the effect context, then scales and places this
 * object. It also sets up a full-circle cone on the renderer's own material and shows the object.
 * Update moves the band's edges outward along WaveCurve and finishes after DurationPerCell times
 * the radius.
 */
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class SoundWaveEffect : AVisualEffect
    {
        public float DurationPerCell = 0.2f;
        public float WaveWidth = 0.5f;
        public AnimationCurve WaveCurve = new AnimationCurve();

        private GameObject mGameObject;
        private Material mMaterial;
        private float mElapsedTime;
        private int mRadius;
        private Vector3 mSoundPosition;
        private bool mStarted;

        protected override void Execute()
        {
            // A missing parameter is only logged, and setup goes on.
            if (!VisualEffectParameters.Context.TryGetParameter<int>("Radius", out mRadius))
            {
                Logger.Default.Error($"No Radius found in context for {nameof(SoundWaveEffect)}");
            }
            if (!VisualEffectParameters.Context.TryGetParameter<Core.Compatibility.Math.Vector3D>("Position", out var position))
            {
                Logger.Default.Error($"No Position found in context for {nameof(SoundWaveEffect)}");
            }
            mSoundPosition = position.ToVector3();

            mGameObject = gameObject;
            // Reading .material gives this renderer its own material copy, so the changes below
            // touch only this object; OnDestroy frees that copy.
            mMaterial = GetComponent<Renderer>().material;

            // A radius of 3 gives a scale of (6, 12, 6).
            var width = mRadius * 2f;
            mGameObject.transform.localScale = new Vector3(width, width * 2, width);
            mGameObject.transform.position = mSoundPosition;

            mMaterial.SetVector("_ConePosition", mSoundPosition);
            // 360 degrees in radians, so the cone covers every direction. Both ranges start at 0,
            // so the band shows nothing until Update.
            mMaterial.SetFloat("_ConeAngle", 360.0f * Mathf.Deg2Rad);
            mMaterial.SetFloat("_ConeMinRange", 0f);
            mMaterial.SetFloat("_ConeMaxRange", 0f);
            mMaterial.SetVector("_ConeDirection", Vector3.right);

            mGameObject.SetActive(true);

            mStarted = true;
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            mElapsedTime += Time.deltaTime;
            // The duration grows with the radius: 0.2 s per cell and radius 3 give 0.6 s.
            var duration = DurationPerCell * mRadius;
            if (mElapsedTime > duration)
            {
                mElapsedTime = 0f;
                mStarted = false;
                FinishEffect();
                return;
            }

            // At 0.3 s of 0.6 s the curve is read at 0.5. A curve value of 0.5 puts the outer edge
            // at 1.5 and, with WaveWidth 0.5, the inner edge at 1.0. Mathf.Lerp clamps the curve
            // value, so the edge never passes the radius.
            var waveTimePercentage = mElapsedTime / duration;
            var curveOutputValue = WaveCurve.Evaluate(waveTimePercentage);
            var t = Mathf.Lerp(0f, mRadius, curveOutputValue);

            mMaterial.SetFloat("_ConeMinRange", t - WaveWidth);
            mMaterial.SetFloat("_ConeMaxRange", t);
        }

        /// <summary>
        /// Destroys the renderer's material instances, which Unity does not free along with the
        /// object.
        /// </summary>
        private void OnDestroy()
        {
            var owningRenderer = GetComponent<Renderer>();
            if (owningRenderer != null)
            {
                foreach (var material in owningRenderer.materials)
                {
                    Destroy(material);
                }
            }
        }
    }
}
