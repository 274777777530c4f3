/*
 * Fades in an Animator look-at toward LookAtTarget. Update raises a weight from zero toward one at
 * Speed per second, and the IK pass applies it.
 */
using UnityEngine;

namespace RENSAREN.Content.Test
{
    public class LookAtTest : MonoBehaviour
    {
        public Transform LookAtTarget;
        public float BodyWeight;
        public float Speed;

        private Animator mAnimator;
        private float mTime;

        public void Awake()
        {
            mAnimator = GetComponent<Animator>();
            mTime = 0.0f;
        }

        public void Update()
        {
            mTime += Time.deltaTime*Speed;
            // The weight is capped at 1, so with Speed 0.5 the look-at reaches full weight after
            // two seconds.
            mTime = Mathf.Min(mTime, 1);
            mAnimator.rootPosition = Vector3.one;
        }

        public void OnAnimatorIK(int layerIndex)
        {
            mAnimator.SetLookAtPosition(LookAtTarget.position);
            mAnimator.SetLookAtWeight(mTime, BodyWeight, 1, 1, 1);
        }
    }
}
