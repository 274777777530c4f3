/*
 * Caches this GameObject's Animator in Awake, then reads its base-layer state info every frame.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class TestAnimatorBehaviour : MonoBehaviour
    {
        Animator mAnimator;

        private void Awake()
        {
            // Requires an Animator on this same GameObject; without one the field stays null and
            // Update throws.
            mAnimator = this.GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            AnimatorStateInfo stateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
        }
    }
}
