/*
 * Destroys its own GameObject once the parent Animator's base layer is in a state not tagged
 * SpecialIdle. On each enable it waits INITIAL_DELAY seconds before looking up the Animator, then
 * checks layer 0's current state every frame. If no Animator is found, it logs an error and
 * destroys itself.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SpecialIdleAnimationDestroyer : MonoBehaviour
    {
        private const string TAG_NAME = "SpecialIdle";
        private const float INITIAL_DELAY = 0.5f;

        private Animator mAnimator;
        private float mT;
        private bool mInitialized;

        private void OnEnable()
        {
            mT = 0f;
            mInitialized = false;
        }

        private void Update()
        {
            mT += Time.deltaTime;
            if (!mInitialized)
            {
                // wait a bit for trasmitting the correct states
                if (mT >= INITIAL_DELAY)
                {
                    Initialize();
                }
            }
            else
            {
                // Layer 0 is the base layer. Any state without the tag destroys the object on the
                // first check, including a state reached before the delay ended.
                if (!mAnimator.GetCurrentAnimatorStateInfo(0).IsTag(TAG_NAME))
                {
                    Destroy(gameObject);
                }
            }
        }

        private void Initialize()
        {
            mAnimator = GetComponentInParent<Animator>();
            if (mAnimator == null)
            {
                Debug.LogError(string.Format("{0}: Could not find animator for {1}.", nameof(SpecialIdleAnimationDestroyer), gameObject.name));
                Destroy(gameObject);
            }

            mInitialized = true;
        }
    }
}
