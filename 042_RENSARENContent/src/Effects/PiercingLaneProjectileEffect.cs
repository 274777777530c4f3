/*
 * Fires a projectile down a straight lane. Execute spawns a copy of the blueprint at the first
 * filtered start anchor and faces it along that anchor's forward direction. Update then slides it
 * Distance units along that line, with SpeedCurve mapping the elapsed time fraction to a lane
 * position. Reaching the end of the lane destroys the projectile and reports the effect finished.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PiercingLaneProjectileEffect : MonoBehaviour, IVisualEffect
    {
        public GameObject ProjectileBlueprint;
        public FilteredAnchor Start;
        public float Duration = 1.5f;
        public float Distance = 10f;
        public AnimationCurve SpeedCurve;

        private ITimeline mOwningTimeline;
        private GameObject mProjectile;
        private bool mIsActive;
        private float mTimer;
        private Vector3 mStartPoint;
        private Vector3 mEndPoint;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;

            var parameters = programmingEnvironment.ToParameters();

            //create projectile
            var startAnchors = Start.FilterTarget(parameters);

            var first = Dalvevio.Core.Compatibility.AoT.AoTLinqExtension.FirstOrDefaultAotCompatible(startAnchors);
            mStartPoint = first.position;
            var forward = first.transform.forward;
            // For example, an anchor at the origin facing +Z with Distance 10 gives an end point
            // of (0, 0, 10).
            mEndPoint = mStartPoint + forward * Distance;

            mProjectile = Instantiate(ProjectileBlueprint, mStartPoint, Quaternion.identity);
            mProjectile.SetActive(true);
            mProjectile.transform.forward = forward;

            mIsActive = true;
            mTimer = 0;
        }

        private void Update()
        {
            if (!mIsActive) return;

            mTimer += Time.deltaTime;

            float percentOfDuration = SpeedCurve.Evaluate(mTimer / Duration);
            mProjectile.transform.position =Vector3.Lerp(mStartPoint, mEndPoint, percentOfDuration);

            // The curve must output 1, within 0.001, for the effect to end; elapsed time alone
            // never stops it.
            if (System.Math.Abs(percentOfDuration-1.0f) < 0.001f)
            {
                Die();
            }
        }

        /// <summary>
        /// Resets first so the projectile is gone and Update idles before the timeline is told.
        /// </summary>
        private void Die()
        {
            ResetAndDeactivate();
            mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            mTimer = 0;
            mIsActive = false;
            if (mProjectile != null) Destroy(mProjectile);
        }
    }
}
