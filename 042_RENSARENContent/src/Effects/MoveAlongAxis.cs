/*
 * Moves its object at a constant velocity each frame and deactivates the object after LifeTime
 * seconds, optionally putting it back where it was when enabled. For example, MovementSpeed (0, 2,
 * 0) with LifeTime 1 moves it about 2 units up before it is hidden.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class MoveAlongAxis : MonoBehaviour
    {
        public Vector3 MovementSpeed;
        public bool LocalSpace;
        public float LifeTime = 1.0f;
        public bool ResetOnEnd;

        private Transform mTransform;
        private Vector3 mStartPosition;

        private float mTimeAccum;

        private void OnEnable()
        {
            mTransform = transform;
            mStartPosition = mTransform.position;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            mTimeAccum += dt;

            if (LocalSpace)
            {
                mTransform.localPosition += MovementSpeed*dt;
            }

            else
            {
                mTransform.position += MovementSpeed*dt;
            }

            if (mTimeAccum >= LifeTime)
            {
                Finish();
            }
        }

        private void Finish()
        {
            if (ResetOnEnd)
            {
                mTransform.position = mStartPosition;
            }

            // Clearing the timer lets the next enable run for a full LifeTime.
            mTimeAccum = 0.0f;
            gameObject.SetActive(false);
        }
    }
}
