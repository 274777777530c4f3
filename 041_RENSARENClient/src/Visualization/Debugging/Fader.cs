/*
 * Fades a game object's mesh material out over FadeDuration seconds and then runs a one-shot
 * callback; the fade starts as soon as the component wakes. Each frame, Update lowers the
 * remaining time and turns it into an alpha. SetAlpha writes that alpha to the MeshRenderer's
 * material and hides the object once alpha reaches zero.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    [IgnoreForCoverage]
    public class Fader : MonoBehaviour
    {
        public float FadeDuration;
        private bool mActivated;
        private Action mCallback;
        private float mDuration;

        public void SetCallback(Action callback)
        {
            mCallback = callback;
        }

        private void Callback()
        {
            if (mCallback != null)
            {
                mCallback();
                // The callback is cleared after it runs, so it fires at most once per SetCallback
                // even though both Update and SetAlpha can reach it.
                mCallback = null;
            }
        }

        private void Awake()
        {
            mActivated = true;
            mDuration = FadeDuration;
        }

        private void Update()
        {
            if (mActivated && mDuration > 0f)
            {
                mDuration -= Time.deltaTime;
                // Alpha is the remaining time over the total. With FadeDuration 2 and 0.5 seconds
                // elapsed, alpha is 1.5 / 2 = 0.75.
                float alpha = mDuration/FadeDuration;
                SetAlpha(alpha);
                if (mDuration <= 0f)
                {
                    mDuration = 0f;
                    mActivated = false;
                    Callback();
                }
            }
        }

        public void SetAlpha(float alpha)
        {
            gameObject.SetActive(alpha > 0f);
            if (alpha <= 0f)
            {
                Callback();
                return;
            }
            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                Color color = meshRenderer.material.color;
                color.a = alpha;
                meshRenderer.material.color = color;
            }
        }
    }
}
