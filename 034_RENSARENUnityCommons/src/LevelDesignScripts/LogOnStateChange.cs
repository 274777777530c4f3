/*
 * Logs when its object is enabled or disabled, and pauses the editor whenever the Animator on the
 * same object stops being active and enabled.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    internal class LogOnStateChange : MonoBehaviour
    {
        private Animator mAnimator;

        private void OnEnable()
        {
            Debug.Log($"ENABLE for {this.gameObject.name}");
            // The animator is fetched again on every enable.
            mAnimator = base.GetComponent<Animator>();
        }

        private void OnDisable()
        {
            Debug.Log($"DISABLE for {this.gameObject.name}");
        }

        private void Update()
        {
            if (mAnimator != null)
            {
                if (!mAnimator.isActiveAndEnabled)
                {
                    Debug.Log($"ANIMATOR disabled for {this.gameObject.name}");
                    // The pause is requested on every frame in which the animator stays disabled.
                    Debug.Break();
                }
            }
        }
    }
}
