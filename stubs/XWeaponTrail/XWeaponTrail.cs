// Stand-in for the X-WeaponTrail effect asset (an outside Unity asset, kept by the game under
// RENSAREN.UnityCommons.ExternalAssets): a component that draws a fading ribbon behind a moving
// object such as a weapon or a projectile. Here the ribbon is the list of positions the object
// passed: recorded Fps times a second while active, at most MaxFrame of them, faded out by
// StopSmoothly.
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.ExternalAssets.XWeaponTrail
{
    public class XWeaponTrail : MonoBehaviour
    {
        /// <summary>How many positions the ribbon holds; the oldest falls off first.</summary>
        public int MaxFrame = 14;

        /// <summary>Positions recorded per second.</summary>
        public float Fps = 60f;

        private readonly List<Vector3> mPoints = new List<Vector3>();
        private bool mInitialized;
        private bool mActive;
        private bool mFading;
        private float mFadeTime;
        private float mFadeElapsed;
        private float mSampleAccum;

        public bool IsActive { get { return mActive; } }

        /// <summary>1 while the ribbon shows fully, down to 0 at the end of StopSmoothly.</summary>
        public float Alpha { get; private set; }

        public IList<Vector3> Points { get { return mPoints.AsReadOnly(); } }

        /// <summary>Prepares the ribbon once; later calls do nothing.</summary>
        public void Init()
        {
            if (mInitialized) return;
            mPoints.Clear();
            Alpha = 1f;
            mInitialized = true;
        }

        /// <summary>Starts a new ribbon at the object's current position.</summary>
        public void Activate()
        {
            Init();
            mPoints.Clear();
            mPoints.Add(transform.position);
            mSampleAccum = 0f;
            mFading = false;
            Alpha = 1f;
            mActive = true;
        }

        /// <summary>Hides the ribbon at once and forgets its positions.</summary>
        public void Deactivate()
        {
            mActive = false;
            mFading = false;
            mPoints.Clear();
        }

        /// <summary>Stops recording and fades the ribbon out over fadeTime seconds.</summary>
        public void StopSmoothly(float fadeTime)
        {
            if (!mActive) return;
            mFading = true;
            mFadeTime = fadeTime;
            mFadeElapsed = 0f;
        }

        /// <summary>Removes the trail component; the object it was on stays.</summary>
        public void Destroy()
        {
            Deactivate();
            Object.Destroy(this);
        }

        private void Update()
        {
            if (!mActive) return;

            if (mFading)
            {
                mFadeElapsed += Time.deltaTime;
                Alpha = mFadeTime > 0f ? Mathf.Clamp01(1f - mFadeElapsed / mFadeTime) : 0f;
                if (Alpha <= 0f) Deactivate();
                return;
            }

            mSampleAccum += Time.deltaTime;
            float interval = Fps > 0f ? 1f / Fps : 0f;
            while (mSampleAccum >= interval)
            {
                mPoints.Add(transform.position);
                if (mPoints.Count > Mathf.Max(MaxFrame, 1)) mPoints.RemoveAt(0);
                if (interval <= 0f) { mSampleAccum = 0f; break; }
                mSampleAccum -= interval;
            }
        }
    }
}
