// Stand-in for the helper that comes with the X-WeaponTrail effect asset (namespace
// RENSAREN.UnityCommons.ExternalAssets.XWeaponTrailExtensions): added to an object whose trail
// should still fade out, it lets the trail fade over DestroyTime seconds and then destroys the
// object it is on.
using UnityEngine;

namespace RENSAREN.UnityCommons.ExternalAssets.XWeaponTrailExtensions
{
    public class DestroyXWeaponTrailInTime : MonoBehaviour
    {
        /// <summary>The trail to fade; may stay unset, then the object just goes after the time.</summary>
        public XWeaponTrail.XWeaponTrail Trail;

        /// <summary>Seconds until the object is destroyed.</summary>
        public float DestroyTime;

        private float mElapsed;
        private bool mFadeStarted;

        private void Update()
        {
            if (!mFadeStarted)
            {
                if (Trail != null) Trail.StopSmoothly(DestroyTime);
                mFadeStarted = true;
            }

            mElapsed += Time.deltaTime;
            if (mElapsed >= DestroyTime)
            {
                Object.Destroy(gameObject);
                enabled = false;
            }
        }
    }
}
